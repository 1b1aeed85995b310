/*
 * Frees the assets that the previous scene left unused.
 */
using System.Collections;
using UnityEngine;

namespace MH
{
    public class UnloadUnusedTask : LoadingTask
    {
        public override void Start()
        {
            Run(Unload());
        }

        private IEnumerator Unload()
        {
            yield return Resources.UnloadUnusedAssets();
            Finish();
        }
    }
}
