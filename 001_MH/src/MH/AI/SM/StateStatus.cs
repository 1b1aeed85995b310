/*
 * State machine result codes, with None as the default zero value.
 */
namespace MH.AI.SM
{
    public enum StateStatus
    {
        None,
        Success,
        Failure
    }
}
