/**
 * ИНТЕРФЕЙС
 * Базовый интерфейс для объектов, использующих методы из ObjectPooler 
 * (методы OnPlacedInPool, OnSpawn, OnDespawn).
 */


namespace MH
{
    /// <summary>
    /// Pooled objects are reused rather than destroyed, so state set during OnSpawn carries into
    /// later cycles unless OnDespawn clears it.
    /// </summary>
    public interface IPoolableObject
    {
        void OnPlacedInPool();  // Вызывается в момент помещения в пулл
        void OnSpawn();         // Вызывается при спавне из пулла
        void OnDespawn();       // Вызывается при возвращении в пулл
    }
}
