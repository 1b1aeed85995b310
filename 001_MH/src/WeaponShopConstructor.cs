/*
 * Sits on the parent that shows a weapon outside a mission (shop, previews) and names the skinned
 * model that the weapon's constructor shows there instead of its in-mission one.
 */
using UnityEngine;

public class WeaponShopConstructor : MonoBehaviour
{
    public GameObject WeaponSkinMesh;
}
