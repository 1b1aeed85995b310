/*
 * A single Reset method, as a contract for objects that get reused.
 */
using UnityEngine;

namespace MH{
    public interface IReusable {
        void Reset();
    }
}
