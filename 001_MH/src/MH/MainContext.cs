/*
 * The root view model of the game's UI, on the object that also holds the mission model. It tells
 * the UI whether the screen history is empty and holds the current mission's view model; Init
 * starts a fresh mission view model and hands it to the mission model.
 */
using UiData;

namespace MH
{
    public class MainContext : MonoBehaviourContext
    {
        public readonly BoolProperty IsHistoryEmptyEzProperty = new BoolProperty();

        public bool IsHistoryEmpty
        {
            get { return IsHistoryEmptyEzProperty.GetValue(); }
            set { IsHistoryEmptyEzProperty.SetValue(value); }
        }

        public readonly VariableContext<MissionContext> MissionContextEzVariableContext = new VariableContext<MissionContext>(null);

        public MissionContext MissionContext
        {
            get { return MissionContextEzVariableContext.Value; }
            set { MissionContextEzVariableContext.Value = value; }
        }

        public void Init()
        {
            MissionContext = new MissionContext();
            var missionModel = GetComponent<MissionModel>();
            if (missionModel != null)
            {
                missionModel.Init(MissionContext);
            }
        }
    }
}
