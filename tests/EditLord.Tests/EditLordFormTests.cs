/*
 * Drives a shown EditLordForm over a freshly built sample campaign, setting its number boxes, list
 * selections, perk checks and buttons as a user would, then reads the heroes, clan and towns back
 * through the stub's getters. The constructor rebuilds the static campaign and builds a new form
 * for every test, so edits from one test do not carry into the next. The State text turns
 * everything the editor can touch on a hero into one string, so a whole clan can be compared
 * before and after a step that must change nothing. The last test runs the launcher instead, which
 * reads SubModule.xml from the test's output folder and opens a second editor modally through the
 * hotkey.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TaleWorlds;
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;
using Xunit;

// The tests share the stand-in's static campaign.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EditLord.Tests
{
    // Each test drives a shown editor over a new sample campaign, as a person would.
    public class EditLordFormTests : IDisposable
    {
        private readonly EditLordForm form;

        public EditLordFormTests()
        {
            // The static campaign and main hero are replaced before the form is built, so each
            // test starts from the same sample state.
            SampleCampaign.Create();
            form = new EditLordForm();
            // Show raises the form's Load event and makes its controls visible.
            // Button.PerformClick only clicks a button that can be selected, so without this the
            // button tests would click nothing.
            form.Show();
        }

        public void Dispose() => form.Dispose();

        /// <summary>
        /// Single throws if no hero, or more than one, in the main hero's clan has the name.
        /// </summary>
        private static Hero Clan(string name) => Hero.MainHero.Clan.Heroes.Single(h => h.Name == name);

        private static void Click(Control control)
        {
            // PerformClick does nothing while the button cannot be selected, for instance while it
            // is hidden. The hero label has no public way to raise Click, so its protected OnClick
            // is invoked by reflection.
            if (control is Button button) button.PerformClick();
            else typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        private Hero Choose(string name)
        {
            // Clicking the label shows the hero list. A name not in the list gives index -1, which
            // clears the selection instead of choosing a hero.
            Click(form.label47);
            form.listBox3.SelectedIndex = form.listBox3.Items.Cast<HeroInfo>().ToList().FindIndex(i => i.hero.Name == name);
            return Clan(name);
        }

        /// <summary>
        /// SetItemChecked raises ItemCheck, which the form handles. A perk not listed in the box
        /// gives index -1, and SetItemChecked then throws, so only perks within the hero's reach
        /// can be set this way.
        /// </summary>
        private void CheckPerk(string name, bool value) =>
            form.perkBox.SetItemChecked(form.perkBox.Items.Cast<PerkObject>().ToList().FindIndex(p => p.Name == name), value);

        /// <summary>
        /// Held perk names come out in PerkObject.All order, the order the perk assertions below
        /// are written in.
        /// </summary>
        private static string[] Held(Hero hero) => PerkObject.All.Where(hero.GetPerkValue).Select(p => p.Name).ToArray();

        // Everything the editor can change on a hero and its clan, as one text to compare.
        private static string State(Hero hero) => string.Join(",",
            Skills.All.Select(s => $"{hero.GetSkillValue(s)}/{hero.HeroDeveloper.GetSkillXpProgress(s)}/{hero.HeroDeveloper.GetFocus(s)}")
            .Concat(Attributes.All.Select(hero.GetAttributeValue).Select(v => v.ToString()))
            .Concat(new[] { DefaultTraits.Valor, DefaultTraits.Mercy, DefaultTraits.Calculating, DefaultTraits.Generosity }.Select(t => hero.GetTraitLevel(t).ToString()))
            .Concat(Held(hero))
            .Concat(new object[] { hero.Clan.Renown, hero.Clan.Influence, hero.HitPoints, hero.Level, hero.HeroState }.Select(v => v.ToString())));

        [Fact]
        public void ChoosingAHeroListsTheClanAndLoadsEveryControl()
        {
            Click(form.label47);
            Assert.True(form.listBox3.Visible);
            // The list follows the clan's Heroes order, which is the order SampleCampaign created
            // them in.
            Assert.Equal(new[] { "Arven", "Liena", "Tamsin", "Borek", "Ysolde" }, form.listBox3.Items.Cast<HeroInfo>().Select(i => i.ToString()));

            Hero spouse = Choose("Liena");
            Assert.False(form.listBox3.Visible);
            // The bring-into-party button shows once Liena, who is not the player, is chosen. It
            // is hidden again when Arven, the main hero, is chosen below.
            Assert.True(form.buttonBringMe.Visible);
            Assert.Equal(420m, form.numValueRenown.Value);
            Assert.Equal(-35m, form.numValueInfluence.Value);
            Assert.Equal(-1m, form.numHeroTraitValor.Value);
            Assert.Equal(2m, form.numHeroTraitMercy.Value);
            // Engineering is the eighteenth skill, so Liena starts it at 20 + 10 × (17 % 6) = 70.
            Assert.Equal(spouse.GetSkillValue(DefaultSkills.Engineering), (int)form.skillValueEngineering.Value);
            // The focus boxes run in Skills.All order, and Medicine is the seventeenth skill, so
            // Liena's sample focus of 3 shows in foc17.
            Assert.Equal(3m, form.foc17.Value);
            Assert.Equal(new[] { "Quick Draw" }, form.perkBox.CheckedItems.Cast<PerkObject>().Select(p => p.Name));

            Choose("Arven");
            Assert.False(form.buttonBringMe.Visible);
        }

        [Fact]
        public void LoadingHeroesChangesNothingOnThem()
        {
            Hero spouse = Clan("Liena");
            // Bow is moved from 50 to 90 without touching its XP, which leaves progress at 5·50·51
            // − 5·90·91 = −28200. Loading must leave even this negative progress as it is.
            spouse.HeroDeveloper.SetInitialSkillLevel(DefaultSkills.Bow, 90);
            string[] before = Hero.MainHero.Clan.Heroes.Select(State).ToArray();
            foreach (Hero hero in Hero.MainHero.Clan.Heroes)
            {
                // Choosing a hero loads every control. Any write made back to the hero by a
                // ValueChanged handler during loading would show up as a difference in State.
                Choose(hero.Name);
            }
            Assert.Equal(before, Hero.MainHero.Clan.Heroes.Select(State).ToArray());
        }

        [Fact]
        public void WithNoHeroOrTownChosenNothingChanges()
        {
            string[] before = Hero.MainHero.Clan.Heroes.Select(State).ToArray();
            Town town = Hero.MainHero.Clan.Settlements[0].Town;
            form.numValueRenown.Value = 5;
            form.numHeroTraitValor.Value = 3;
            form.skillValueBow.Value = 200;
            form.foc1.Value = 4;
            // No hero or town is chosen, so these values and clicks must reach no hero, clan or
            // town. These buttons are visible, so PerformClick does raise their Click.
            foreach (Button button in new[] { form.button4, form.button6, form.button7, form.button10, form.button17, form.button13, form.completeAll })
            {
                Click(button);
            }
            Assert.Equal(before, Hero.MainHero.Clan.Heroes.Select(State).ToArray());
            Assert.Equal(new[] { 1, 2, 3, 0 }, town.Buildings.Select(b => b.CurrentLevel));
            Assert.Equal(2, town.BuildingsInProgress.Count);

            // A hero is chosen but no town in the town list, and the prisoner stays a prisoner.
            // The bring-me test selects a town first and does see her released.
            Hero prisoner = Choose("Ysolde");
            Click(form.buttonBringMe);
            Assert.Equal(Hero.CharacterStates.Prisoner, prisoner.HeroState);
        }

        [Fact]
        public void RenownAndInfluenceChangeTheClan()
        {
            Hero spouse = Choose("Liena");
            // Renown and influence belong to the clan, so editing them while Liena is chosen
            // changes the clan all the heroes share.
            form.numValueRenown.Value = 1500;
            form.numValueInfluence.Value = -80;
            Assert.Equal(1500f, spouse.Clan.Renown);
            Assert.Equal(-80f, spouse.Clan.Influence);
        }

        [Fact]
        public void TraitControlsSetTheTraits()
        {
            Hero hero = Choose("Borek");
            form.numHeroTraitValor.Value = 2;
            form.numHeroTraitMercy.Value = -2;
            form.numHeroTraitCalculating.Value = 1;
            form.numHeroTraitGenerosity.Value = -1;
            Assert.Equal(new[] { 2, -2, 1, -1 }, new[] { DefaultTraits.Valor, DefaultTraits.Mercy, DefaultTraits.Calculating, DefaultTraits.Generosity }.Select(hero.GetTraitLevel));
        }

        [Fact]
        public void SkillLevelBecomesTheHerosAndThePerkBoxFollows()
        {
            Hero hero = Choose("Arven");
            // Arven's Riding starts at 35 (seventh skill: 35 + 10 × 0), below Steady Mount's
            // requirement of 100, so that perk is not listed yet.
            Assert.DoesNotContain(form.perkBox.Items.Cast<PerkObject>(), p => p.Name == "Steady Mount");
            form.skillValueRiding.Value = 100;
            Assert.Equal(100, hero.GetSkillValue(DefaultSkills.Riding));
            // Setting the box must set the level with XP matched to it, so progress is 0, and must
            // also list the perk that has now come within reach.
            Assert.Equal(0, hero.HeroDeveloper.GetSkillXpProgress(DefaultSkills.Riding));
            Assert.Contains(form.perkBox.Items.Cast<PerkObject>(), p => p.Name == "Steady Mount");
        }

        [Fact]
        public void FocusControlSetsTheFocus()
        {
            Hero hero = Choose("Liena");
            // Liena's Medicine focus starts at 3. The box sets focus to its own value, downward as
            // well as upward: 3 → 5 → 1.
            form.foc17.Value = 5;
            Assert.Equal(5, hero.HeroDeveloper.GetFocus(DefaultSkills.Medicine));
            form.foc17.Value = 1;
            Assert.Equal(1, hero.HeroDeveloper.GetFocus(DefaultSkills.Medicine));
        }

        [Fact]
        public void PerkChecksAndPerkButtonsGrantAndRemovePerks()
        {
            Hero hero = Choose("Arven");
            // Arven's Bow is 65 (35 + 10 × 3), above Quick Draw's 50, so the perk is in the box
            // and can be checked.
            CheckPerk("Quick Draw", true);
            Assert.True(hero.GetPerkValue(PerkObject.All[1]));
            CheckPerk("Quick Draw", false);
            Assert.False(hero.GetPerkValue(PerkObject.All[1]));

            Click(form.button10);
            Assert.Equal(PerkObject.All.Count, Held(hero).Length);
            hero.HitPoints = 1;
            Click(form.button17);
            Assert.Empty(Held(hero));
            // The refill is checked against the maximum after the perks are cleared, 100 + 5 × 3 =
            // 115. With all 8 perks still held, the maximum would be 131.
            Assert.Equal(hero.MaxHitPoints, hero.HitPoints);
        }

        [Fact]
        public void TopPresetMastersEverything()
        {
            Hero hero = Choose("Borek");
            // The expected maximum hit points after this preset are 100 + 5 × 10 + 2 × 8 = 166.
            // The Bow box must show the new level as well.
            Click(form.button4);
            Assert.All(Skills.All, s => Assert.Equal("300/0/5", $"{hero.GetSkillValue(s)}/{hero.HeroDeveloper.GetSkillXpProgress(s)}/{hero.HeroDeveloper.GetFocus(s)}"));
            Assert.All(Attributes.All, a => Assert.Equal(10, hero.GetAttributeValue(a)));
            Assert.Equal(PerkObject.All.Count, Held(hero).Length);
            Assert.Equal(50, hero.Level);
            Assert.Equal(hero.MaxHitPoints, hero.HitPoints);
            Assert.Equal(300m, form.skillValueBow.Value);
        }

        [Fact]
        public void LowerPresetsMeetTheTargetFromBothSidesAndCutOffPerks()
        {
            Hero hero = Choose("Arven");
            // Engineering is raised to 200 so that the 75 preset has to lower one skill while
            // raising the others, such as One Handed from 35. Both must end with progress 0.
            form.skillValueEngineering.Value = 200;
            Click(form.button6);
            Assert.All(Skills.All, s => Assert.Equal("75/1", $"{hero.GetSkillValue(s)}/{hero.HeroDeveloper.GetFocus(s)}"));
            Assert.Equal(0, hero.HeroDeveloper.GetSkillXpProgress(DefaultSkills.Engineering));
            Assert.Equal(0, hero.HeroDeveloper.GetSkillXpProgress(DefaultSkills.OneHanded));
            // Only perks required at 75 or less remain: Sure Grip 25, Quick Draw 50 and Long
            // Stride 75. Steady Mount, at 100, is removed.
            Assert.Equal(new[] { "Sure Grip", "Quick Draw", "Long Stride" }, Held(hero));
            Assert.Equal(15, hero.Level);

            // Again, with every skill already at the target: XP stays matched to the level.
            Click(form.button6);
            Assert.All(Skills.All, s => Assert.Equal(0, hero.HeroDeveloper.GetSkillXpProgress(s)));

            // The 150 preset adds Steady Mount (100) and Rallying Cry (150). Field Surgeon, at
            // 175, stays out.
            Click(form.button7);
            Assert.All(Attributes.All, a => Assert.Equal(5, hero.GetAttributeValue(a)));
            Assert.Equal(new[] { "Sure Grip", "Quick Draw", "Long Stride", "Steady Mount", "Rallying Cry" }, Held(hero));
            Assert.Equal(25, hero.Level);
        }

        [Fact]
        public void BringMeReleasesAPrisonerIntoTheParty()
        {
            // The town is selected before the hero is chosen. Without a town the release does not
            // happen, as the no-choice test shows.
            form.listBox4.SelectedIndex = 0;
            Hero prisoner = Choose("Ysolde");
            Click(form.buttonBringMe);
            Assert.Equal(Hero.CharacterStates.Released, prisoner.HeroState);
            // The released hero is added once to the main hero's party roster.
            Assert.Equal(1, Hero.MainHero.PartyBelongedTo.Party.MemberRoster[prisoner.CharacterObject]);
        }

        [Fact]
        public void TownButtonsFinishTheQueueOrSetEveryBuildingToThree()
        {
            // Millbrook has no Town, so only Harlow is listed.
            Assert.Equal(new[] { "Harlow" }, form.listBox4.Items.Cast<Settlement>().Select(s => s.Name));
            form.listBox4.SelectedIndex = 0;
            Town town = Hero.MainHero.Clan.Settlements[0].Town;
            Click(form.button13);
            // The queue held Fortifications (1) and Granary (0), so finishing it raises each by
            // one and empties the queue. Barracks and Marketplace stay at 2 and 3.
            Assert.Equal(new[] { 2, 2, 3, 1 }, town.Buildings.Select(b => b.CurrentLevel));
            Assert.Empty(town.BuildingsInProgress);

            town.BuildingsInProgress.Enqueue(town.Buildings[1]);
            town.Buildings[2].CurrentLevel = 5;
            // Barracks is queued again and Marketplace is set to 5, so setting every building to
            // level 3 must lower as well as raise, and must also clear the queue.
            Click(form.completeAll);
            Assert.All(town.Buildings, b => Assert.Equal(3, b.CurrentLevel));
            Assert.Empty(town.BuildingsInProgress);
        }

        [Fact]
        public void ClosingCapsHitPointsAndLiftsNegativeSkillProgress()
        {
            // Borek is a companion in the main party's roster, while Ysolde is a companion outside
            // it. Only Borek's hit points above his maximum should be cut back on closing.
            Hero companion = Clan("Borek"), prisoner = Clan("Ysolde");
            companion.HitPoints = companion.MaxHitPoints + 50;
            prisoner.HitPoints = prisoner.MaxHitPoints + 50;
            // Arven's Bow moves from 65 to 80 without XP: 5·65·66 = 21450 against the 32400 needed
            // for 80, which gives progress −10950.
            Hero.MainHero.HeroDeveloper.SetInitialSkillLevel(DefaultSkills.Bow, 80);
            Assert.True(Hero.MainHero.HeroDeveloper.GetSkillXpProgress(DefaultSkills.Bow) < 0);

            form.Close();
            Assert.Equal(companion.MaxHitPoints, companion.HitPoints);
            Assert.Equal(prisoner.MaxHitPoints + 50, prisoner.HitPoints);
            // Progress 1 means closing set the XP to 32401, one past level 80's requirement. The
            // level stays 80, because 81 would need 33210.
            Assert.Equal(1, Hero.MainHero.HeroDeveloper.GetSkillXpProgress(DefaultSkills.Bow));
            Assert.Equal(80, Hero.MainHero.GetSkillValue(DefaultSkills.Bow));
        }

        [Fact]
        public void LauncherLoadsTheModuleAndTheHotkeyOpensTheEditor()
        {
            EditLordForm shown = null;
            EventHandler closeOnceShown = (s, e) =>
            {
                shown = Application.OpenForms.OfType<EditLordForm>().FirstOrDefault(f => f != form && f.Visible);
                shown?.Close();
            };
            Application.Idle += closeOnceShown;
            try
            {
                // Main rebuilds the campaign and ticks the loaded module with F9 held, which opens
                // an editor with ShowDialog and blocks. The Idle handler runs in that dialog's
                // message loop, finds the visible editor that is not the fixture's form, and
                // closes it, so Main can return.
                Launcher.Main(new[] { AppDomain.CurrentDomain.BaseDirectory });
            }
            finally
            {
                // The handler is removed even if Main throws, so it cannot stay attached into
                // later tests.
                Application.Idle -= closeOnceShown;
            }
            Assert.NotNull(shown);
        }
    }
}
