// Stand-in for a running campaign of the game: a small sample that the launcher and the tests use.
using TaleWorlds.Core;

namespace TaleWorlds.CampaignSystem
{
    public static class SampleCampaign
    {
        // Builds a new campaign and makes its player the main hero; earlier state is dropped.
        public static void Create()
        {
            Campaign.Current = new Campaign();
            Clan clan = new Clan { Renown = 420, Influence = -35 };
            MobileParty party = new MobileParty();

            Hero main = NewHero("Arven", clan, 12, 35);
            main.PartyBelongedTo = party;
            Hero.MainHero = main;

            Hero spouse = NewHero("Liena", clan, 9, 20);
            spouse.SetTraitLevelInternal(DefaultTraits.Mercy, 2);
            spouse.SetTraitLevelInternal(DefaultTraits.Valor, -1);
            spouse.HeroDeveloper.AddFocus(DefaultSkills.Medicine, 3, false);
            spouse.SetPerkValueInternal(PerkObject.All[1], true);
            main.Spouse = spouse;
            spouse.Spouse = main;

            main.Children.Add(NewHero("Tamsin", clan, 2, 5));

            Hero companion = NewHero("Borek", clan, 8, 40);
            companion.IsPlayerCompanion = true;
            party.Party.AddElementToMemberRoster(companion.CharacterObject, 1);

            Hero prisoner = NewHero("Ysolde", clan, 6, 60);
            prisoner.IsPlayerCompanion = true;
            prisoner.ChangeState(Hero.CharacterStates.Prisoner);

            Town town = new Town();
            town.Buildings.Add(new Building("Fortifications", 1));
            town.Buildings.Add(new Building("Barracks", 2));
            town.Buildings.Add(new Building("Marketplace", 3));
            town.Buildings.Add(new Building("Granary", 0));
            town.BuildingsInProgress.Enqueue(town.Buildings[0]);
            town.BuildingsInProgress.Enqueue(town.Buildings[3]);
            clan.Settlements.Add(new Settlement("Harlow", town));
            clan.Settlements.Add(new Settlement("Millbrook", null));
        }

        // A hero whose skills start at the given level spread, with matching XP and full health.
        private static Hero NewHero(string name, Clan clan, int level, int skillBase)
        {
            Hero hero = new Hero(name, clan) { Level = level };
            hero.ChangeState(Hero.CharacterStates.Active);
            for (int i = 0; i < Skills.All.Count; i++)
            {
                hero.HeroDeveloper.ChangeSkillLevel(Skills.All[i], skillBase + 10 * (i % 6), false);
            }
            foreach (CharacterAttribute attribute in Attributes.All)
            {
                hero.HeroDeveloper.AddAttribute(attribute, 3, false);
            }
            hero.HitPoints = hero.MaxHitPoints;
            return hero;
        }
    }
}
