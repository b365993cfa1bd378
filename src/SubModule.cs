using TaleWorlds.CampaignSystem;
using TaleWorlds.InputSystem;
using TaleWorlds.MountAndBlade;

namespace EditLord
{
    public class SubModule : MBSubModuleBase
    {
        protected override void OnApplicationTick(float dt)
        {
            // F9 during a campaign opens the editor; the game waits until it is closed.
            if (Campaign.Current != null && Input.IsKeyPressed(InputKey.F9))
            {
                using (EditLordForm form = new EditLordForm())
                {
                    form.ShowDialog();
                }
            }
        }
    }
}
