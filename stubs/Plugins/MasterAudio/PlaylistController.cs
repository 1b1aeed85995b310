/*
 * Stands in for the Master Audio plugin (PlaylistController): a plain stand-in. Instances lists the
 * live controllers; when the scene has none, the first read makes one, as the scene's music object
 * would be there.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaylistController : MonoBehaviour
{
    private static readonly List<PlaylistController> _instances = new List<PlaylistController>();

    public static List<PlaylistController> Instances
    {
        get
        {
            _instances.RemoveAll(c => c == null);
            if (_instances.Count == 0)
            {
                _instances.Add(new GameObject("PlaylistController").AddComponent<PlaylistController>());
            }
            return _instances;
        }
    }

    private void Awake()
    {
        if (!_instances.Contains(this))
        {
            _instances.Add(this);
        }
    }

    private void OnDestroy()
    {
        _instances.Remove(this);
    }
}
