/*
 * GUI backup contract: GetRestoreParams captures state as an untyped array, and Restore applies
 * one.
 */
namespace MH
{
    public interface IRestoreGUI
    {
        /** Список аргументов для восстановления из бэкапа */
        void Restore(object[] restoreParams);
        object[] GetRestoreParams();
    }
    
}
