/*
 * Makes the account-conflict questions: a selector when the device's account has no social link
 * yet, a relink choice between two progresses when it has; primary for the social network,
 * secondary for the games service. CreateLoadingUi makes what shows while accounts switch.
 */
namespace Elravan.Auth
{
    public interface ILinkConflictResolverFactory
    {
        ILinkConflictResolver CreatePrimarySelector();
        ILinkConflictResolver CreatePrimaryRelink();
        ILinkConflictResolver CreateSecondarySelector();
        ILinkConflictResolver CreateSecondaryRelink();
        ILoadingUiPresenter CreateLoadingUi();
    }
}
