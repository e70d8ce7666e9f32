/*
 * Collects UI helpers. Instance methods, reached through a lazily created singleton, set layers
 * recursively and compute card scale factors. Static methods log, clear or toggle children, start
 * iTween moves, set camera viewports, test whether the pointer is over UI and map a quality to a
 * color. Several helpers read MenuMgr.instance.isVRFlagf and, when it is set, use world positions
 * directly instead of projected screen points.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using GamePlot;

public class UIUtil  {
    private UIUtil() { }
    private static UIUtil mInstance = null;
    public static UIUtil GetInstance() 
    {
        if (mInstance == null)
        {
            mInstance = new UIUtil();
        }
        return mInstance;
    }

    public void TraverseObjAllChildernAndSetUILayer(GameObject obj, string layername)
    {
        // Sets the layer on obj and recurses into each child, so the whole subtree ends up on the
        // layer; NameToLayer returns -1 for an unknown name.
        obj.layer = LayerMask.NameToLayer(layername);
        if (obj.transform.childCount > 0)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                TraverseObjAllChildernAndSetUILayer(obj.transform.GetChild(i).gameObject, layername);
            }
        }
    }

    //扩宽到最大尺寸
    public float GetCardScaleFactor(GameObject card, Camera camera, Canvas canvas, float cardDesignW = 145, float cardDesignH = 230)
    {
        float scalef = 0.0f;
        // Expects the renderer two levels down, on the first child's first child.
        MeshRenderer cardRender = card.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>();
        Vector3 min = Vector3.zero, max = Vector3.zero;
        if (!MenuMgr.instance.isVRFlagf)
        {
            // The corners of the renderer's bounds are projected to screen pixels; with the VR
            // flag the world-space bounds are used as they are.
            min = camera.WorldToScreenPoint(cardRender.bounds.min);
            max = camera.WorldToScreenPoint(cardRender.bounds.max);
        }
        else
        {
            min = cardRender.bounds.min;
            max = cardRender.bounds.max;
        }            
        float width = max.x - min.x;
        float height = max.y - min.y;
        Vector3 orginScale = card.transform.localScale;
        // Fits whichever side is limiting against the 145x230 design. E.g. a 290x230 pixel card
        // has a ratio of 1.26, above 0.63, so with a canvas scaleFactor of 1 and a local scale of
        // 1 the result is 145/290 = 0.5, which brings the width down to 145.
        if (width / height > cardDesignW / cardDesignH)
        {
            scalef = cardDesignW * canvas.scaleFactor / width * orginScale.x;
        }
        else
        {
            scalef = cardDesignH * canvas.scaleFactor / height * orginScale.y;
        }
        return scalef;
    }

    /// <summary>
    /// Does the same fit as above, but measures the given mesh instead of the card's nested child.
    /// </summary>
    public float GetCardScaleFactor(GameObject card, MeshRenderer mesh, Camera camera, Canvas canvas, float cardDesignW = 145, float cardDesignH = 230)
    {
        float scalef = 0.0f;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        if (!MenuMgr.instance.isVRFlagf)
        {
            min = camera.WorldToScreenPoint(mesh.bounds.min);
            max = camera.WorldToScreenPoint(mesh.bounds.max);
        }
        else
        {
            min = mesh.bounds.min;
            max = mesh.bounds.max;
        }
       
        float width = max.x - min.x;
        float height = max.y - min.y;
        Vector3 orginScale = card.transform.localScale;
        if (width / height > cardDesignW / cardDesignH)
        {
            scalef = cardDesignW * canvas.scaleFactor / width * orginScale.x;
        }
        else
        {
            scalef = cardDesignH * canvas.scaleFactor / height * orginScale.y;
        }
        return scalef;
    }

    /// <summary>
    /// Always projects through the camera and ignores the VR flag.
    /// </summary>
    public float GetCardScaleFactorForNuetral(GameObject card, Camera camera, Canvas canvas, float cardDesignW = 145, float cardDesignH = 230)
    {
        float scalef = 0.0f;
        MeshRenderer cardRender = card.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>();
        Vector3 min = camera.WorldToScreenPoint(cardRender.bounds.min);
        Vector3 max = camera.WorldToScreenPoint(cardRender.bounds.max);
        float width = max.x - min.x;
        float height = max.y - min.y;
        Vector3 orginScale = card.transform.localScale;
        if (width / height > cardDesignW / cardDesignH)
        {
            scalef = cardDesignW * canvas.scaleFactor / width * orginScale.x;
        }
        else
        {
            scalef = cardDesignH * canvas.scaleFactor / height * orginScale.y;
        }
        return scalef;
    }

    /// <summary>
    /// Takes the card as a Transform and the renderer explicitly; it also always projects through
    /// the camera.
    /// </summary>
    public float GetCardScaleFactor(Transform card, Camera camera, Canvas canvas, MeshRenderer render, float cardDesignW = 145, float cardDesignH = 230)
    {
        float scalef = 0.0f;
        Vector3 min = camera.WorldToScreenPoint(render.bounds.min);
        Vector3 max = camera.WorldToScreenPoint(render.bounds.max);
        float width = max.x - min.x;
        float height = max.y - min.y;
        Vector3 orginScale = card.localScale;
        if (width / height > cardDesignW / cardDesignH)
        {
            scalef = cardDesignW * canvas.scaleFactor / width * orginScale.x;
        }
        else
        {
            scalef = cardDesignH * canvas.scaleFactor / height * orginScale.y;
        }
        return scalef;
    }

    public static void Log(object param)
    {
        // Convert.ToString turns null into an empty string, so a null argument still logs the
        // prefix.
        Debug.Log("[Debug]------->>>" + System.Convert.ToString(param));
    }

    public static void ClearAllChildren(Transform parent)
    {
        // Destroy is deferred to the end of the frame, so childCount stays the same during the
        // loop and every child is reached.
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Only direct children change state; grandchildren keep their own active flag.
    /// </summary>
    public static void RigAllChildren(Transform parent, bool active)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).gameObject.SetActive(active);
        }
    }

    public static void Move(GameObject obj, Vector3 pos, GameObject loadObj, string endCallBack, float time)
    {

        Hashtable ht = new Hashtable();
        ht.Add("position", pos);
        ht.Add("time", time);
        // The completion callback and its target are added only for a non-null, non-empty method
        // name; otherwise the move runs without a callback.
        if (!string.Empty.Equals(endCallBack) && endCallBack != null)
        {
            ht.Add("oncomplete", endCallBack);
            ht.Add("oncompletetarget", loadObj);
        }
        iTween.MoveTo(obj, ht);

    }
    /// <summary>
    /// Builds the pixel rect from two corners, e.g. min (100,50) and max (500,350) give x 100, y
    /// 50, width 400 and height 300.
    /// </summary>
    public static void SetCameraViewport(Camera c, Vector3 minPixel, Vector3 maxPixel)
    {
        float x = minPixel.x;
        float width = maxPixel.x - minPixel.x;
        float y = minPixel.y;
        float height = maxPixel.y - minPixel.y;
        c.pixelRect = new Rect(x, y, width, height);
    }

    //最小的屏幕点和最大的屏幕点，分别是minObj和maxObj的坐标
    public static void SetCameraViewport(Camera c, Camera originC, GameObject minObj, GameObject maxObj)
    {
        Vector3 pMax, pMin;
        // Projects the two objects' positions through originC, or with the VR flag takes their
        // positions directly as pixel coordinates.
        if (!MenuMgr.instance.isVRFlagf)
        {
            pMax = originC.WorldToScreenPoint(maxObj.transform.position);
            pMin = originC.WorldToScreenPoint(minObj.transform.position);
        }
        else
        {
            pMax = maxObj.transform.position;
            pMin = minObj.transform.position;
        }
        SetCameraViewport(c, pMin, pMax);
    }

    //判断是否在UI上
    public static bool IsPointerOverGameObject()
    {
        // Raycasts every UI element under the mouse position through the current EventSystem.
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.pressPosition = Input.mousePosition;
        eventData.position = Input.mousePosition;

        List<RaycastResult> list = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, list);
        // A hit on any of these named objects makes the result false, so the pointer counts as not
        // over UI whenever one of them is hit, even alongside other elements.
        foreach (RaycastResult item in list)
        {
            if (item.gameObject.name == "Image_ShopItemBG" || item.gameObject.name == "huli"
                || item.gameObject.name== "GUIDEMAPMENU1(Clone)" || item.gameObject.name == "GUIDEFIRSTISLANDMENU1(Clone)"
                || item.gameObject.name == "GuideBack" || item.gameObject.name == "GUIDEFOX(Clone)" || item.gameObject.name == "GuideBackImage")
            {
                return false;
            }
        }
        return list.Count > 0;
    }

    /// <summary>
    /// Orange and Purple use custom RGB values; any unlisted quality falls back to white.
    /// </summary>
    public static Color GetColor(GlobalDefine.EQuality quality)
    {
        switch (quality)
        {
            case GlobalDefine.EQuality.White:   return Color.white;
            case GlobalDefine.EQuality.Green:   return Color.green;
            case GlobalDefine.EQuality.Blue:    return Color.blue;
            case GlobalDefine.EQuality.Yellow:  return Color.yellow;
            case GlobalDefine.EQuality.Orange:  return new Color(141f / 255f, 63f / 255f, 32f / 255f);
            case GlobalDefine.EQuality.Red:     return Color.red;
            case GlobalDefine.EQuality.Purple:     return  new Color(98f / 255f, 32f / 255f, 118f / 255f);
            case GlobalDefine.EQuality.Black:  return Color.black;
            default:return Color.white;
        }
    }
}
