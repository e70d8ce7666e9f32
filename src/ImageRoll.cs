using UnityEngine;

/// <summary>
/// Sits on the ladder enemy's RoleInfo: while a match is searched its portrait cycles through
/// the three hero icons.
/// </summary>
public class ImageRoll : MonoBehaviour
{
    public static ImageRoll instance;
    public Sprite iconzhouxinglong;
    public Sprite iconshalin;
    public Sprite iconsitan;

    private const float interval = 0.1f;
    private bool rolling = false;
    private int index = 0;
    private float timer = 0;

    void Awake()
    {
        instance = this;
    }

    public void ChangeTrigger(bool roll)
    {
        rolling = roll;
        timer = 0;
    }

    void Update()
    {
        if (!rolling)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= interval)
        {
            timer = 0;
            index = (index + 1) % 3;
            GetComponent<RoleInfo>().headIcon.sprite = index == 0 ? iconzhouxinglong : index == 1 ? iconshalin : iconsitan;
        }
    }
}
