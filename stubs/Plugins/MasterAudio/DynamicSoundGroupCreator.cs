/*
 * Stands in for the Master Audio plugin (DynamicSoundGroupCreator): a plain stand-in; the sound
 * groups it would add and remove don't exist here.
 */
using UnityEngine;

public class DynamicSoundGroupCreator : MonoBehaviour
{
    public void CreateItems()
    {
    }

    public void RemoveItems()
    {
    }
}
