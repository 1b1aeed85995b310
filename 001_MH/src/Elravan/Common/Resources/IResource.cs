/*
 * One asset in the resource storage. GetAsset calls back with the asset once its bundle is
 * loaded (on a later frame, also when it already is); Asset is the asset when available and null
 * before. Dispose drops the asset and any callback still waiting.
 */
using System;

namespace Elravan.Common.Resources
{
    public interface IResource<T> : IDisposable where T : class
    {
        string Name { get; }

        T Asset { get; }

        void GetAsset(Action<T> onLoaded);
    }
}
