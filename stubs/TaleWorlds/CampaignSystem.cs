// Stand-in for the game's TaleWorlds.CampaignSystem: the heroes, clans, perks, parties and towns
// that the editor reads and writes, keeping their state. Not the game.
using System.Collections.Generic;
using System.Linq;
using TaleWorlds.Core;

namespace TaleWorlds.CampaignSystem
{
    public class Campaign
    {
        public static Campaign Current { get; set; }
    }

    public class Hero
    {
        public enum CharacterStates { Active, Prisoner, Released }

        public static Hero MainHero { get; set; }

        internal readonly Dictionary<SkillObject, int> skills = new Dictionary<SkillObject, int>();
        internal readonly Dictionary<CharacterAttribute, int> attributes = new Dictionary<CharacterAttribute, int>();
        private readonly Dictionary<TraitObject, int> traits = new Dictionary<TraitObject, int>();
        private readonly HashSet<PerkObject> perks = new HashSet<PerkObject>();

        public Hero(string name, Clan clan)
        {
            Name = name;
            Clan = clan;
            clan.Heroes.Add(this);
            CharacterObject = new CharacterObject(this);
            HeroDeveloper = new HeroDeveloper(this);
        }

        public string Name { get; }
        public Clan Clan { get; }
        public CharacterObject CharacterObject { get; }
        public HeroDeveloper HeroDeveloper { get; }
        public Hero Spouse { get; set; }
        public List<Hero> Children { get; } = new List<Hero>();
        public MobileParty PartyBelongedTo { get; set; }
        public bool IsPlayerCompanion { get; set; }
        public int Level { get; set; }
        public int HitPoints { get; set; }
        public CharacterStates HeroState { get; private set; }

        public bool IsHumanPlayerCharacter => this == MainHero;

        /// <summary>
        /// A fixed formula in this stub: 100, plus 5 per Endurance point, plus 2 per held perk. In
        /// the game, maximum hit points come from the campaign's character stats model.
        /// </summary>
        public int MaxHitPoints => 100 + 5 * GetAttributeValue(Attributes.Endurance) + 2 * perks.Count;

        public IEnumerable<Hero> CompanionsInParty =>
            Clan.Heroes.Where(h => h.IsPlayerCompanion && PartyBelongedTo.Party.MemberRoster.ContainsKey(h.CharacterObject));

        public void ChangeState(CharacterStates state) => HeroState = state;

        public int GetSkillValue(SkillObject skill) => skills.TryGetValue(skill, out int value) ? value : 0;

        public int GetAttributeValue(CharacterAttribute attribute) => attributes.TryGetValue(attribute, out int value) ? value : 0;

        public int GetTraitLevel(TraitObject trait) => traits.TryGetValue(trait, out int value) ? value : 0;

        public void SetTraitLevelInternal(TraitObject trait, int value) => traits[trait] = value;

        public bool GetPerkValue(PerkObject perk) => perks.Contains(perk);

        public void SetPerkValueInternal(PerkObject perk, bool value)
        {
            if (value) perks.Add(perk);
            else perks.Remove(perk);
        }

        public void ClearPerks() => perks.Clear();
    }

    public class HeroDeveloper
    {
        private readonly Hero hero;
        private readonly Dictionary<SkillObject, int> focus = new Dictionary<SkillObject, int>();
        private readonly Dictionary<SkillObject, float> skillXp = new Dictionary<SkillObject, float>();

        public HeroDeveloper(Hero hero)
        {
            this.hero = hero;
        }

        public int UnspentAttributePoints { get; set; }
        public int UnspentFocusPoints { get; set; }

        // The stand-in's own XP curve: the XP a skill needs to stand at a level grows with the level.
        public static int GetXpRequiredForSkillLevel(int level) => 5 * level * (level + 1);

        public int GetFocus(SkillObject skill) => focus.TryGetValue(skill, out int value) ? value : 0;

        public void AddFocus(SkillObject skill, int changeAmount, bool checkUnspentFocusPoints = true)
        {
            focus[skill] = GetFocus(skill) + changeAmount;
            if (checkUnspentFocusPoints) UnspentFocusPoints -= changeAmount;
        }

        public void AddAttribute(CharacterAttribute attribute, int changeAmount, bool checkUnspentPoints = true)
        {
            hero.attributes[attribute] = hero.GetAttributeValue(attribute) + changeAmount;
            if (checkUnspentPoints) UnspentAttributePoints -= changeAmount;
        }

        private float GetSkillXp(SkillObject skill) => skillXp.TryGetValue(skill, out float value) ? value : 0f;

        public int GetSkillXpProgress(SkillObject skill) =>
            (int)(GetSkillXp(skill) - GetXpRequiredForSkillLevel(hero.GetSkillValue(skill)));

        public void ChangeSkillLevel(SkillObject skill, int changeAmount, bool shouldNotify = true)
        {
            hero.skills[skill] = hero.GetSkillValue(skill) + changeAmount;
            InitializeSkillXp(skill);
        }

        public void SetInitialSkillLevel(SkillObject skill, int newSkillValue) => hero.skills[skill] = newSkillValue;

        public void InitializeSkillXp(SkillObject skill) => skillXp[skill] = GetXpRequiredForSkillLevel(hero.GetSkillValue(skill));

        /// <summary>
        /// Both flags are ignored here: raw XP is added unscaled. The game scales the XP by the
        /// hero's focus-based learning rate when isAffectedByFocusFactor is set.
        /// </summary>
        public void AddSkillXp(SkillObject skill, float rawXp, bool isAffectedByFocusFactor = true, bool shouldNotify = true)
        {
            skillXp[skill] = GetSkillXp(skill) + rawXp;
            while (skillXp[skill] >= GetXpRequiredForSkillLevel(hero.GetSkillValue(skill) + 1))
            {
                hero.skills[skill] = hero.GetSkillValue(skill) + 1;
            }
        }

        public void ClearUnspentPoints()
        {
            UnspentAttributePoints = 0;
            UnspentFocusPoints = 0;
        }

        // Zeroes focus, attributes, skill XP and unspent points; skill levels stay.
        public void ClearDeveloper()
        {
            focus.Clear();
            hero.attributes.Clear();
            skillXp.Clear();
            ClearUnspentPoints();
        }
    }

    public class TraitObject
    {
        public string Name { get; }

        public TraitObject(string name)
        {
            Name = name;
        }
    }

    public static class DefaultTraits
    {
        public static readonly TraitObject Valor = new TraitObject("Valor");
        public static readonly TraitObject Mercy = new TraitObject("Mercy");
        public static readonly TraitObject Calculating = new TraitObject("Calculating");
        public static readonly TraitObject Generosity = new TraitObject("Generosity");
    }

    public class PerkObject
    {
        public PerkObject(string name, SkillObject skill, float requiredSkillValue)
        {
            Name = name;
            Skill = skill;
            RequiredSkillValue = requiredSkillValue;
        }

        public string Name { get; }
        public SkillObject Skill { get; }
        public float RequiredSkillValue { get; }

        public static readonly List<PerkObject> All = new List<PerkObject>
        {
            new PerkObject("Sure Grip", DefaultSkills.OneHanded, 25),
            new PerkObject("Quick Draw", DefaultSkills.Bow, 50),
            new PerkObject("Long Stride", DefaultSkills.Athletics, 75),
            new PerkObject("Steady Mount", DefaultSkills.Riding, 100),
            new PerkObject("Rallying Cry", DefaultSkills.Leadership, 150),
            new PerkObject("Field Surgeon", DefaultSkills.Medicine, 175),
            new PerkObject("Master Trader", DefaultSkills.Trade, 250),
            new PerkObject("Siege Master", DefaultSkills.Engineering, 300)
        };
    }

    public class CharacterObject
    {
        public CharacterObject(Hero hero)
        {
            HeroObject = hero;
        }

        public Hero HeroObject { get; }
    }

    public class Clan
    {
        public float Renown { get; set; }
        public float Influence { get; set; }
        public List<Hero> Heroes { get; } = new List<Hero>();
        public List<Settlement> Settlements { get; } = new List<Settlement>();
    }

    public class MobileParty
    {
        public PartyBase Party { get; } = new PartyBase();
    }

    public class PartyBase
    {
        public Dictionary<CharacterObject, int> MemberRoster { get; } = new Dictionary<CharacterObject, int>();

        /// <summary>
        /// insertAtFront is ignored, and the roster is a plain count per character. In the game the
        /// member roster is a TroopRoster.
        /// </summary>
        public void AddElementToMemberRoster(CharacterObject element, int numberToAdd, bool insertAtFront = false)
        {
            MemberRoster.TryGetValue(element, out int count);
            MemberRoster[element] = count + numberToAdd;
        }
    }

    public class Settlement
    {
        public Settlement(string name, Town town)
        {
            Name = name;
            Town = town;
        }

        public string Name { get; }
        public Town Town { get; }
    }

    public class Town
    {
        public List<Building> Buildings { get; } = new List<Building>();
        public Queue<Building> BuildingsInProgress { get; } = new Queue<Building>();
    }

    public class Building
    {
        public Building(string name, int level)
        {
            Name = name;
            CurrentLevel = level;
        }

        public string Name { get; }
        public int CurrentLevel { get; set; }

        public void LevelUp() => CurrentLevel++;
    }
}
