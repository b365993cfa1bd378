// Stand-in for the game's start of a mod: builds the sample campaign, reads the module's
// SubModule.xml from the folder on the command line, loads the DLL and module class it names,
// and ticks the module once with the editor's hotkey held, so the editor opens. Not the game.
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.InputSystem;
using TaleWorlds.MountAndBlade;

namespace TaleWorlds
{
    public static class Launcher
    {
        public static void Main(string[] args)
        {
            string folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
            SampleCampaign.Create();
            XElement module = XElement.Load(Path.Combine(folder, "SubModule.xml"));
            foreach (XElement subModule in module.Element("SubModules").Elements("SubModule"))
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, subModule.Element("DLLName").Attribute("value").Value));
                string className = subModule.Element("SubModuleClassType").Attribute("value").Value;
                MBSubModuleBase instance = (MBSubModuleBase)Activator.CreateInstance(assembly.GetType(className, true));
                Input.PressedKeys.Add(InputKey.F9);
                instance.OnApplicationTick(0.016f);
                Input.PressedKeys.Clear();
            }
        }
    }
}
