using UnityEngine;

namespace DrugUI
{
    /// <summary>
    /// Marks a material card shown in the shop; it carries no data of its own.
    /// </summary>
    public class Drug3dItemMaterial : MonoBehaviour
    {
    }
}
