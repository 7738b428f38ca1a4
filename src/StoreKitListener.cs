/*
 * Empty component with no members; it adds no behaviour where attached.
 */
using UnityEngine;

[System.Serializable]
public class StoreKitListener : MonoBehaviour
{

}
