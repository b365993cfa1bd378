using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TaleWorlds.CampaignSystem;
using TaleWorlds.Core;

namespace EditLord
{
    public partial class EditLordForm : Form
    {
        private void button10_Click(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                // Grants every named perk to the selected hero with no skill requirement check.
                // Entries that are null or have no name are skipped.
                foreach (PerkObject perkObject in PerkObject.All)
                {
                    if (perkObject != null && perkObject.Name != null)
                    {
                        this.setPerkValue(heroInfo.hero, perkObject, true);
                    }
                }
                this.listBox3_SelectedIndexChanged(sender, e);
            }
        }

        private void numValueRenown_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                // Renown belongs to the clan and not to the hero, so editing it while any clan
                // member is selected changes the same shared value. The decimal control value is
                // narrowed to float.
                heroInfo.hero.Clan.Renown = (float)this.numValueRenown.Value;
            }
        }

        private void numValueInfluence_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                // Influence is a clan value too, shared by every hero listed from that clan.
                heroInfo.hero.Clan.Influence = (float)this.numValueInfluence.Value;
            }
        }

        private void numHeroTraitValor_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                // The control value is cast to int and written straight to the Valor trait. The
                // other trait handlers below do the same for Mercy, Calculating and Generosity.
                heroInfo.hero.SetTraitLevelInternal(DefaultTraits.Valor, (int)this.numHeroTraitValor.Value);
            }
        }

        private void numHeroTraitMercy_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.SetTraitLevelInternal(DefaultTraits.Mercy, (int)this.numHeroTraitMercy.Value);
            }
        }

        private void numHeroTraitCalculating_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.SetTraitLevelInternal(DefaultTraits.Calculating, (int)this.numHeroTraitCalculating.Value);
            }
        }

        private void numHeroTraitGenerosity_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.SetTraitLevelInternal(DefaultTraits.Generosity, (int)this.numHeroTraitGenerosity.Value);
            }
        }

        private void skillValueOneHanded_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.OneHanded, (int)this.skillValueOneHanded.Value);
                // The perk box is refreshed after each skill change so it shows the hero's new
                // skill state. The other skill handlers follow the same two steps for their own
                // skills.
                UpdatePerkBox();
            }
        }

        private void skillValueTwoHanded_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.TwoHanded, (int)this.skillValueTwoHanded.Value);
                UpdatePerkBox();
            }
        }

        private void skillValuePolearm_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Polearm, (int)this.skillValuePolearm.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueBow_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Bow, (int)this.skillValueBow.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueCrossbow_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Crossbow, (int)this.skillValueCrossbow.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueThrowing_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Throwing, (int)this.skillValueThrowing.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueRiding_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Riding, (int)this.skillValueRiding.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueAthletics_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Athletics, (int)this.skillValueAthletics.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueCrafting_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Crafting, (int)this.skillValueCrafting.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueScouting_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Scouting, (int)this.skillValueScouting.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueTactics_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Tactics, (int)this.skillValueTactics.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueRoguery_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Roguery, (int)this.skillValueRoguery.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueCharm_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Charm, (int)this.skillValueCharm.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueLeadership_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Leadership, (int)this.skillValueLeadership.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueTrade_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Trade, (int)this.skillValueTrade.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueSteward_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Steward, (int)this.skillValueSteward.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueMedicine_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Medicine, (int)this.skillValueMedicine.Value);
                UpdatePerkBox();
            }
        }

        private void skillValueEngineering_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.AddSkillLevel(heroInfo.hero, DefaultSkills.Engineering, (int)this.skillValueEngineering.Value);
                UpdatePerkBox();
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                // Preset targets: the skill level, the focus per skill and the attribute value. The
                // other two presets use 150/2/5 and 75/1/3.
                int skillLevel = 300;
                int focus = 5;
                int attributeValue = 10;
                // ClearDeveloper runs first, so the attribute, skill and focus steps that follow
                // start from the reset developer and not from the hero's earlier state.
                heroInfo.hero.HeroDeveloper.ClearDeveloper();
                foreach (CharacterAttribute characterAttribute in Attributes.All)
                {
                    this.setAttributeValue(heroInfo.hero, characterAttribute, attributeValue);
                }
                foreach (SkillObject skillObject in Skills.All)
                {
                    if (skillObject != null && skillObject.Name != null)
                    {
                        int skillValue = heroInfo.hero.GetSkillValue(skillObject);
                        // The gap to the 300 target decides the path. A skill at 40 gives +260 and
                        // is raised. A skill at 320 gives -20, so nothing is added and it is
                        // lowered to 300 below.
                        int skillGap = skillLevel - skillValue;
                        if (skillGap > 0)
                        {
                            heroInfo.hero.HeroDeveloper.ChangeSkillLevel(skillObject, skillGap, true);
                        }

                        // Lowering happens after the raise and re-reads the live skill value, so
                        // every skill ends at exactly skillLevel whether it started above or below. A
                        // skill already at skillLevel passes here too, so its XP cleared by
                        // ClearDeveloper is rebuilt.
                        if (heroInfo.hero.GetSkillValue(skillObject) >= skillLevel)
                        {
                            heroInfo.hero.HeroDeveloper.SetInitialSkillLevel(skillObject, skillLevel);
                            heroInfo.hero.HeroDeveloper.InitializeSkillXp(skillObject);
                        }
                        // AddFocus gets the difference between the target and the current focus,
                        // so every skill ends at exactly the target focus. A skill with focus 1
                        // gets +4 and ends at 5.
                        heroInfo.hero.HeroDeveloper.AddFocus(skillObject, focus - heroInfo.hero.HeroDeveloper.GetFocus(skillObject), false);

                    }
                }
                // This preset grants every named perk with no skill requirement check. At level
                // 300 this matches the other presets' filter in practice.
                foreach (PerkObject perkObject in PerkObject.All)
                {
                    if (perkObject != null && perkObject.Name != null)
                    {
                        this.setPerkValue(heroInfo.hero, perkObject, true);
                    }
                }

                // The level is set after skills and perks, and hit points are refilled afterwards
                // so they use the maximum that results from the new attributes and perks.
                heroInfo.hero.Level = 50;
                heroInfo.hero.HitPoints = heroInfo.hero.MaxHitPoints;
                // This preset zeroes unspent attribute and focus points by direct assignment. The
                // other presets call ClearUnspentPoints instead.
                heroInfo.hero.HeroDeveloper.UnspentAttributePoints = 0;
                heroInfo.hero.HeroDeveloper.UnspentFocusPoints = 0;

                // Re-running the selection handler reloads every control from the edited hero. It
                // also hides listBox3 and clears the perk selection.
                this.listBox3_SelectedIndexChanged(sender, e);
            }
        }

        private void button7_Click(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                // Same preset steps with smaller targets. Only perks whose RequiredSkillValue is
                // at most 150 are granted below.
                int skillLevel = 150;
                int focus = 2;
                int attributeValue = 5;
                heroInfo.hero.HeroDeveloper.ClearDeveloper();
                foreach (CharacterAttribute characterAttribute in Attributes.All)
                {
                    this.setAttributeValue(heroInfo.hero, characterAttribute, attributeValue);
                }
                foreach (SkillObject skillObject in Skills.All)
                {
                    if (skillObject != null && skillObject.Name != null)
                    {
                        int skillValue = heroInfo.hero.GetSkillValue(skillObject);
                        int skillGap = skillLevel - skillValue;
                        if (skillGap > 0)
                        {
                            heroInfo.hero.HeroDeveloper.ChangeSkillLevel(skillObject, skillGap, true);
                        }

                        if (heroInfo.hero.GetSkillValue(skillObject) >= skillLevel)
                        {
                            heroInfo.hero.HeroDeveloper.SetInitialSkillLevel(skillObject, skillLevel);
                            heroInfo.hero.HeroDeveloper.InitializeSkillXp(skillObject);
                        }
                        heroInfo.hero.HeroDeveloper.AddFocus(skillObject, focus - heroInfo.hero.HeroDeveloper.GetFocus(skillObject), false);

                    }
                }
                foreach (PerkObject perkObject in PerkObject.All)
                {
                    // The cut-off compares each perk's required skill value against the preset's
                    // skill level. A perk needing 175 is skipped here, and one needing 150 is
                    // granted.
                    if (perkObject != null && perkObject.Name != null && (int)perkObject.RequiredSkillValue <= skillLevel)
                    {
                        setPerkValue(heroInfo.hero, perkObject, true);
                    }
                }

                heroInfo.hero.Level = 25;
                heroInfo.hero.HitPoints = heroInfo.hero.MaxHitPoints;
                heroInfo.hero.HeroDeveloper.ClearUnspentPoints();

                this.listBox3_SelectedIndexChanged(sender, e);
            }
        }

        private void fixMaxHitPoints()
        {
            // Hit points are capped at the current maximum for the main hero, the spouse if any,
            // the children and the companions in the party. This applies to anyone whose maximum
            // dropped below their current value.
            if (Hero.MainHero.HitPoints > Hero.MainHero.MaxHitPoints)
            {
                Hero.MainHero.HitPoints = Hero.MainHero.MaxHitPoints;
            }
            if (Hero.MainHero.Spouse != null && Hero.MainHero.Spouse.HitPoints > Hero.MainHero.Spouse.MaxHitPoints)
            {
                Hero.MainHero.Spouse.HitPoints = Hero.MainHero.Spouse.MaxHitPoints;
            }
            foreach (Hero hero in Hero.MainHero.Children)
            {
                if (hero.HitPoints > hero.MaxHitPoints)
                {
                    hero.HitPoints = hero.MaxHitPoints;
                }
            }
            foreach (Hero companion in Hero.MainHero.CompanionsInParty)
            {
                if (companion.HitPoints > companion.MaxHitPoints)
                {
                    companion.HitPoints = companion.MaxHitPoints;
                }
            }
        }

        private void fixSkillPoints()
        {
            foreach (SkillObject skillObject in Skills.All)
            {
                if (Hero.MainHero.HeroDeveloper.GetSkillXpProgress(skillObject) < 0)
                {
                    // A negative XP progress is lifted to just above zero by adding its magnitude
                    // plus one. A progress of -40 gets 41 XP and ends at 1. The same rule is
                    // applied below to the spouse, each child and each companion in the party.
                    Hero.MainHero.HeroDeveloper.AddSkillXp(skillObject, Hero.MainHero.HeroDeveloper.GetSkillXpProgress(skillObject) * -1 + 1, false, false);
                }
            }
            if (Hero.MainHero.Spouse != null)
            {
                foreach (SkillObject skillObject in Skills.All)
                {
                    if (Hero.MainHero.Spouse.HeroDeveloper.GetSkillXpProgress(skillObject) < 0)
                    {
                        Hero.MainHero.Spouse.HeroDeveloper.AddSkillXp(skillObject, Hero.MainHero.Spouse.HeroDeveloper.GetSkillXpProgress(skillObject) * -1 + 1, false, false);
                    }
                }
            }
            foreach (Hero hero in Hero.MainHero.Children)
            {
                foreach (SkillObject skillObject in Skills.All)
                {
                    if (hero.HeroDeveloper.GetSkillXpProgress(skillObject) < 0)
                    {
                        hero.HeroDeveloper.AddSkillXp(skillObject, hero.HeroDeveloper.GetSkillXpProgress(skillObject) * -1 + 1, false, false);
                    }
                }
            }
            foreach (Hero companion in Hero.MainHero.CompanionsInParty)
            {
                foreach (SkillObject skillObject in Skills.All)
                {
                    if (companion.HeroDeveloper.GetSkillXpProgress(skillObject) < 0)
                    {
                        companion.HeroDeveloper.AddSkillXp(skillObject, companion.HeroDeveloper.GetSkillXpProgress(skillObject) * -1 + 1, false, false);
                    }
                }
            }
        }


        private void button6_Click(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            // Smallest preset: skill 75, focus 1, attributes 3. The perk loop below only grants
            // perks that need 75 or less.
            int skillLevel = 75;
            int focus = 1;
            int attributeValue = 3;
            if (heroInfo != null && heroInfo.hero != null)
            {
                heroInfo.hero.HeroDeveloper.ClearDeveloper();
                foreach (CharacterAttribute characterAttribute in Attributes.All)
                {
                    this.setAttributeValue(heroInfo.hero, characterAttribute, attributeValue);
                }
                foreach (SkillObject skillObject in Skills.All)
                {
                    if (skillObject != null && skillObject.Name != null)
                    {
                        int skillValue = heroInfo.hero.GetSkillValue(skillObject);
                        int skillGap = skillLevel - skillValue;
                        // ChangeSkillLevel is only called when the skill is below the target. A
                        // skill at 20 gets 55 added to reach 75. A skill already at or above 75 is
                        // left to the next step.
                        if (skillGap > 0)
                        {
                            heroInfo.hero.HeroDeveloper.ChangeSkillLevel(skillObject, skillGap, true);
                        }

                        // A skill at or above the target after the raise is set to it.
                        // InitializeSkillXp then rebuilds the skill's XP, which ClearDeveloper
                        // zeroed, so it matches the level, which keeps the level and XP from
                        // disagreeing.
                        if (heroInfo.hero.GetSkillValue(skillObject) >= skillLevel)
                        {
                            heroInfo.hero.HeroDeveloper.SetInitialSkillLevel(skillObject, skillLevel);
                            heroInfo.hero.HeroDeveloper.InitializeSkillXp(skillObject);
                        }
                        // This turns focus into the exact target value with the same
                        // subtract-the-current trick. A skill with focus 4 gets -3 and ends at 1.
                        heroInfo.hero.HeroDeveloper.AddFocus(skillObject, focus - heroInfo.hero.HeroDeveloper.GetFocus(skillObject), false);

                    }
                }
                foreach (PerkObject perkObject in PerkObject.All)
                {
                    if (perkObject != null && perkObject.Name != null && (int)perkObject.RequiredSkillValue <= skillLevel)
                    {
                        setPerkValue(heroInfo.hero, perkObject, true);
                    }
                }

                heroInfo.hero.Level = 15;
                heroInfo.hero.HitPoints = heroInfo.hero.MaxHitPoints;
                heroInfo.hero.HeroDeveloper.ClearUnspentPoints();
                
                this.listBox3_SelectedIndexChanged(sender, e);
            }
        }

        private void button17_Click(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null && heroInfo.hero != null)
            {
                // Hit points are refilled after the perks are removed, so the hero starts at full
                // health under the new maximum.
                heroInfo.hero.ClearPerks();
                // This uses MaxHitPoints as it stands after ClearPerks.
                heroInfo.hero.HitPoints = heroInfo.hero.MaxHitPoints;
                this.listBox3_SelectedIndexChanged(sender, e);
            }
        }

        private void UpdateCompanionList()
        {
            listBox3.Items.Clear();
            // The main hero is always the first entry, then the spouse if there is one, then every
            // other clan hero. The main hero and the spouse are skipped in the clan loop so each
            // is listed only once.
            listBox3.Items.Add(new HeroInfo(Hero.MainHero.Name.ToString(), Hero.MainHero));
            if (Hero.MainHero.Spouse != null)
            {
                listBox3.Items.Add(new HeroInfo(Hero.MainHero.Spouse.Name.ToString(), Hero.MainHero.Spouse));
            }

            foreach (Hero companion in Hero.MainHero.Clan.Heroes)
            {
                if (companion != Hero.MainHero && companion != Hero.MainHero.Spouse)
                {
                    listBox3.Items.Add(new HeroInfo(companion.Name.ToString(), companion));
                }
            }
        }

        private void label47_Click(object sender, EventArgs e)
        {
            this.listBox3.Visible = true;
            // Opening the list rebuilds it from the current clan each time, so heroes who joined
            // or left since the last opening are included.
            this.UpdateCompanionList();
        }

        private void listBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The perk selection is cleared before the controls are reloaded, so no stale perk
            // stays highlighted for a different hero.
            this.perkBox.SelectedIndex = -1;
            this.listBox3.Visible = false;
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                // Bringing a hero into the party is offered only for heroes that are not the human
                // player's own character.
                if (!heroInfo.hero.IsHumanPlayerCharacter)
                {
                    this.buttonBringMe.Visible = true;
                }
                else
                {
                    this.buttonBringMe.Visible = false;
                }
                UpdateHeroInfo(heroInfo);
            }
        }

        private void foc1_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                // AddFocus adds a delta instead of setting a value, so the current focus is
                // subtracted from the control's value to reach an exact target. With focus 2 and
                // the control at 5 this adds 3; with the control at 0 it adds -2. The other foc
                // handlers below work the same way for their own skills.
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.OneHanded, (int)this.foc1.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.OneHanded), false);

            }
        }

        private void foc2_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.TwoHanded, (int)this.foc2.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.TwoHanded), false);
            }
        }

        private void foc3_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Polearm, (int)this.foc3.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Polearm), false);
            }
        }

        private void foc4_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Bow, (int)this.foc4.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Bow), false);
            }
        }

        private void foc5_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Crossbow, (int)this.foc5.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Crossbow), false);
            }
        }

        private void foc6_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Throwing, (int)this.foc6.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Throwing), false);
            }
        }

        private void foc7_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Riding, (int)this.foc7.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Riding), false);
            }
        }

        private void foc8_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Athletics, (int)this.foc8.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Athletics), false);
            }
        }

        private void foc9_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Crafting, (int)this.foc9.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Crafting), false);
            }
        }

        private void foc10_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Scouting, (int)this.foc10.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Scouting), false);
            }
        }

        private void foc11_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Tactics, (int)this.foc11.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Tactics), false);
            }
        }

        private void foc12_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Roguery, (int)this.foc12.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Roguery), false);
            }
        }

        private void foc13_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Charm, (int)this.foc13.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Charm), false);
            }
        }

        private void foc14_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Leadership, (int)this.foc14.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Leadership), false);
            }
        }

        private void foc15_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Trade, (int)this.foc15.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Trade), false);
            }
        }

        private void foc16_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Steward, (int)this.foc16.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Steward), false);
            }
        }

        private void foc17_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Medicine, (int)this.foc17.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Medicine), false);
            }
        }

        private void foc18_ValueChanged(object sender, EventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                heroInfo.hero.HeroDeveloper.AddFocus(DefaultSkills.Engineering, (int)this.foc18.Value - heroInfo.hero.HeroDeveloper.GetFocus(DefaultSkills.Engineering), false);

            }
        }

        private void button11_Click(object sender, EventArgs e)
        {
            // The handler does nothing unless an item in listBox4 is selected.
            if (this.listBox4.SelectedIndex != -1)
            {
                HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
                if (heroInfo != null)
                {
                    // A prisoner is set to Released before being added to the roster, so the hero
                    // is not kept in prisoner state while in the main party.
                    if (heroInfo.hero.HeroState == Hero.CharacterStates.Prisoner)
                    {
                        heroInfo.hero.ChangeState(Hero.CharacterStates.Released);
                    }
                    // One copy of the hero's character is added to the main hero's party member
                    // roster. This needs the main hero to belong to a party.
                    Hero.MainHero.PartyBelongedTo.Party.AddElementToMemberRoster(heroInfo.hero.CharacterObject, 1, false);
                }
            }
        }

        private void button13_Click(object sender, EventArgs e)
        {
            if (listBox4.SelectedIndex != -1)
            {
                // listBox4 is expected to hold Settlement items that have a Town. The cast and the
                // Town access depend on that.
                Settlement settlement = (Settlement)listBox4.SelectedItem;
                Queue<Building> buildingsInProgress = settlement.Town.BuildingsInProgress;
                foreach (Building item in settlement.Town.Buildings)
                {
                    // Only buildings that are waiting in the construction queue are raised by one
                    // level. Buildings that are not queued keep their level.
                    if (buildingsInProgress.Contains(item))
                    {
                        item.LevelUp();
                    }
                }
                // The queue is emptied only after the loop, because the Contains check reads it on
                // every pass.
                buildingsInProgress.Clear();
            }
        }


        private void completeAll_Click(object sender, EventArgs e)
        {
            if (listBox4.SelectedIndex != -1)
            {
                Settlement settlement = (Settlement)listBox4.SelectedItem;
                Queue<Building> buildingsInProgress = settlement.Town.BuildingsInProgress;
                List<Building> buildings = settlement.Town.Buildings;
                // The queue is emptied first, so no construction is still pending once every
                // building is set to level 3.
                buildingsInProgress.Clear();
                foreach (Building item in buildings)
                {
                    // Every building is set to level 3, whatever level it had before, so a
                    // building above 3 would be lowered.
                    item.CurrentLevel = 3;
                }

            }
        }

        private void EditLordForm_Load(object sender, EventArgs e)
        {
            // listBox4 holds the main hero's clan settlements that have a Town, for the town and
            // bring-me buttons.
            foreach (Settlement settlement in Hero.MainHero.Clan.Settlements)
            {
                if (settlement.Town != null)
                {
                    listBox4.Items.Add(settlement);
                }
            }
        }

        private void EditLordForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.fixMaxHitPoints();
            this.fixSkillPoints();
        }

        private void perkBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                this.setPerkValue(heroInfo.hero, (PerkObject)this.perkBox.Items[e.Index], e.NewValue == CheckState.Checked);
            }
        }

        private void UpdateHeroInfo(HeroInfo heroInfo)
        {
            // Each control fires its handler as it is loaded; every handler then writes back the
            // value the hero already has, so loading changes nothing on the hero.
            Hero hero = heroInfo.hero;
            this.numValueRenown.Value = (decimal)hero.Clan.Renown;
            this.numValueInfluence.Value = (decimal)hero.Clan.Influence;
            this.numHeroTraitValor.Value = hero.GetTraitLevel(DefaultTraits.Valor);
            this.numHeroTraitMercy.Value = hero.GetTraitLevel(DefaultTraits.Mercy);
            this.numHeroTraitCalculating.Value = hero.GetTraitLevel(DefaultTraits.Calculating);
            this.numHeroTraitGenerosity.Value = hero.GetTraitLevel(DefaultTraits.Generosity);
            this.skillValueOneHanded.Value = hero.GetSkillValue(DefaultSkills.OneHanded);
            this.skillValueTwoHanded.Value = hero.GetSkillValue(DefaultSkills.TwoHanded);
            this.skillValuePolearm.Value = hero.GetSkillValue(DefaultSkills.Polearm);
            this.skillValueBow.Value = hero.GetSkillValue(DefaultSkills.Bow);
            this.skillValueCrossbow.Value = hero.GetSkillValue(DefaultSkills.Crossbow);
            this.skillValueThrowing.Value = hero.GetSkillValue(DefaultSkills.Throwing);
            this.skillValueRiding.Value = hero.GetSkillValue(DefaultSkills.Riding);
            this.skillValueAthletics.Value = hero.GetSkillValue(DefaultSkills.Athletics);
            this.skillValueCrafting.Value = hero.GetSkillValue(DefaultSkills.Crafting);
            this.skillValueScouting.Value = hero.GetSkillValue(DefaultSkills.Scouting);
            this.skillValueTactics.Value = hero.GetSkillValue(DefaultSkills.Tactics);
            this.skillValueRoguery.Value = hero.GetSkillValue(DefaultSkills.Roguery);
            this.skillValueCharm.Value = hero.GetSkillValue(DefaultSkills.Charm);
            this.skillValueLeadership.Value = hero.GetSkillValue(DefaultSkills.Leadership);
            this.skillValueTrade.Value = hero.GetSkillValue(DefaultSkills.Trade);
            this.skillValueSteward.Value = hero.GetSkillValue(DefaultSkills.Steward);
            this.skillValueMedicine.Value = hero.GetSkillValue(DefaultSkills.Medicine);
            this.skillValueEngineering.Value = hero.GetSkillValue(DefaultSkills.Engineering);
            this.foc1.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.OneHanded);
            this.foc2.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.TwoHanded);
            this.foc3.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Polearm);
            this.foc4.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Bow);
            this.foc5.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Crossbow);
            this.foc6.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Throwing);
            this.foc7.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Riding);
            this.foc8.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Athletics);
            this.foc9.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Crafting);
            this.foc10.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Scouting);
            this.foc11.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Tactics);
            this.foc12.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Roguery);
            this.foc13.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Charm);
            this.foc14.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Leadership);
            this.foc15.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Trade);
            this.foc16.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Steward);
            this.foc17.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Medicine);
            this.foc18.Value = hero.HeroDeveloper.GetFocus(DefaultSkills.Engineering);
            UpdatePerkBox();
        }

        private void UpdatePerkBox()
        {
            // Lists the perks whose required value the hero's skill reaches, checked where held.
            this.perkBox.BeginUpdate();
            this.perkBox.Items.Clear();
            HeroInfo heroInfo = this.listBox3.SelectedItem as HeroInfo;
            if (heroInfo != null)
            {
                foreach (PerkObject perkObject in PerkObject.All)
                {
                    if (perkObject != null && perkObject.Name != null && heroInfo.hero.GetSkillValue(perkObject.Skill) >= perkObject.RequiredSkillValue)
                    {
                        this.perkBox.Items.Add(perkObject, heroInfo.hero.GetPerkValue(perkObject));
                    }
                }
            }
            this.perkBox.EndUpdate();
        }

        private void setPerkValue(Hero hero, PerkObject perk, bool value)
        {
            hero.SetPerkValueInternal(perk, value);
        }

        private void AddSkillLevel(Hero hero, SkillObject skill, int value)
        {
            // Sets the skill to value; a skill already there is left alone, XP included.
            int change = value - hero.GetSkillValue(skill);
            if (change != 0)
            {
                hero.HeroDeveloper.ChangeSkillLevel(skill, change, false);
            }
        }

        private void setAttributeValue(Hero hero, CharacterAttribute attribute, int value)
        {
            hero.HeroDeveloper.AddAttribute(attribute, value - hero.GetAttributeValue(attribute), false);
        }

    }
} 
