/*
 * Runs the game's Initializer when the scene starts, passing it the FpsMeter on the same object;
 * Update does nothing.
 */
using Evtedor.Utils;
using UniRx;
using UnityEngine;

namespace MH
{
    public class InitTestClass : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {                       
            var i = new Evtedor.Initialization.Initializer();
            i.Init(GetComponent<FpsMeter>());
        }

        void Update()
        {            
        }
    }
}
