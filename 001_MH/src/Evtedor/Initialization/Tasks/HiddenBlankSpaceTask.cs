/*
 * Derives from BlankSpaceTask without adding or overriding any member.
 */
using Elravan.Gui;

namespace Evtedor.Initialization.Tasks
{
    public class HiddenBlankSpaceTask : BlankSpaceTask
    {
    }
}
