// Stand-in for the game's TaleWorlds.Core: skills and attributes. Not the game.
using System.Collections.Generic;

namespace TaleWorlds.Core
{
    public class SkillObject
    {
        /// <summary>
        /// A plain string in this stub. In the game a skill's Name is a TextObject.
        /// </summary>
        public string Name { get; }

        public SkillObject(string name)
        {
            Name = name;
        }
    }

    public static class DefaultSkills
    {
        public static readonly SkillObject OneHanded = new SkillObject("One Handed");
        public static readonly SkillObject TwoHanded = new SkillObject("Two Handed");
        public static readonly SkillObject Polearm = new SkillObject("Polearm");
        public static readonly SkillObject Bow = new SkillObject("Bow");
        public static readonly SkillObject Crossbow = new SkillObject("Crossbow");
        public static readonly SkillObject Throwing = new SkillObject("Throwing");
        public static readonly SkillObject Riding = new SkillObject("Riding");
        public static readonly SkillObject Athletics = new SkillObject("Athletics");
        public static readonly SkillObject Crafting = new SkillObject("Crafting");
        public static readonly SkillObject Scouting = new SkillObject("Scouting");
        public static readonly SkillObject Tactics = new SkillObject("Tactics");
        public static readonly SkillObject Roguery = new SkillObject("Roguery");
        public static readonly SkillObject Charm = new SkillObject("Charm");
        public static readonly SkillObject Leadership = new SkillObject("Leadership");
        public static readonly SkillObject Trade = new SkillObject("Trade");
        public static readonly SkillObject Steward = new SkillObject("Steward");
        public static readonly SkillObject Medicine = new SkillObject("Medicine");
        public static readonly SkillObject Engineering = new SkillObject("Engineering");
    }

    public static class Skills
    {
        public static readonly List<SkillObject> All = new List<SkillObject>
        {
            DefaultSkills.OneHanded, DefaultSkills.TwoHanded, DefaultSkills.Polearm, DefaultSkills.Bow,
            DefaultSkills.Crossbow, DefaultSkills.Throwing, DefaultSkills.Riding, DefaultSkills.Athletics,
            DefaultSkills.Crafting, DefaultSkills.Scouting, DefaultSkills.Tactics, DefaultSkills.Roguery,
            DefaultSkills.Charm, DefaultSkills.Leadership, DefaultSkills.Trade, DefaultSkills.Steward,
            DefaultSkills.Medicine, DefaultSkills.Engineering
        };
    }

    public class CharacterAttribute
    {
        public string Name { get; }

        public CharacterAttribute(string name)
        {
            Name = name;
        }
    }

    public static class Attributes
    {
        // Endurance is named apart because the stand-in's maximum hit points grow with it.
        public static readonly CharacterAttribute Endurance = new CharacterAttribute("Endurance");

        public static readonly List<CharacterAttribute> All = new List<CharacterAttribute>
        {
            new CharacterAttribute("Vigor"), new CharacterAttribute("Control"), Endurance,
            new CharacterAttribute("Cunning"), new CharacterAttribute("Social"), new CharacterAttribute("Intelligence")
        };
    }
}
