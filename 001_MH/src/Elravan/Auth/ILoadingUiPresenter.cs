/*
 * A loading view shown while the account is being switched.
 */
namespace Elravan.Auth
{
    public interface ILoadingUiPresenter
    {
        void Show();
        void Close();
    }
}
