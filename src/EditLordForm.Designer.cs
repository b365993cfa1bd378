using System;
using System.Drawing;
using System.Windows.Forms;

namespace EditLord
{
    partial class EditLordForm
    {
        public EditLordForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.label47 = new Label { Text = "Choose a hero...", Location = new Point(12, 12), AutoSize = true, Cursor = Cursors.Hand };
            this.label47.Click += new EventHandler(this.label47_Click);
            this.listBox3 = new ListBox { Location = new Point(12, 32), Size = new Size(220, 160), Visible = false };
            this.listBox3.SelectedIndexChanged += new EventHandler(this.listBox3_SelectedIndexChanged);
            this.buttonBringMe = AddButton("Bring into my party", 12, 36, this.button11_Click);
            this.buttonBringMe.Visible = false;

            this.numValueRenown = AddNumber("Clan renown", 12, 76, 0, 1000000, this.numValueRenown_ValueChanged);
            this.numValueInfluence = AddNumber("Clan influence", 12, 104, -1000000, 1000000, this.numValueInfluence_ValueChanged);
            this.numHeroTraitValor = AddNumber("Valor", 12, 140, -10, 10, this.numHeroTraitValor_ValueChanged);
            this.numHeroTraitMercy = AddNumber("Mercy", 12, 168, -10, 10, this.numHeroTraitMercy_ValueChanged);
            this.numHeroTraitCalculating = AddNumber("Calculating", 12, 196, -10, 10, this.numHeroTraitCalculating_ValueChanged);
            this.numHeroTraitGenerosity = AddNumber("Generosity", 12, 224, -10, 10, this.numHeroTraitGenerosity_ValueChanged);

            this.button4 = AddButton("Preset: skills 300, level 50", 12, 264, this.button4_Click);
            this.button7 = AddButton("Preset: skills 150, level 25", 12, 294, this.button7_Click);
            this.button6 = AddButton("Preset: skills 75, level 15", 12, 324, this.button6_Click);
            this.button10 = AddButton("Grant all perks", 12, 364, this.button10_Click);
            this.button17 = AddButton("Clear perks, refill hit points", 12, 394, this.button17_Click);

            this.Controls.Add(new Label { Text = "Clan towns", Location = new Point(12, 436), AutoSize = true });
            this.listBox4 = new ListBox { Location = new Point(12, 456), Size = new Size(220, 80), DisplayMember = "Name" };
            this.Controls.Add(this.listBox4);
            this.button13 = AddButton("Finish queued buildings", 12, 542, this.button13_Click);
            this.completeAll = AddButton("All buildings to level 3", 12, 572, this.completeAll_Click);

            this.Controls.Add(new Label { Text = "Skill level / focus", Location = new Point(260, 12), AutoSize = true });
            this.skillValueOneHanded = AddNumber("One Handed", 260, 36, 0, 1000, this.skillValueOneHanded_ValueChanged);
            this.skillValueTwoHanded = AddNumber("Two Handed", 260, 64, 0, 1000, this.skillValueTwoHanded_ValueChanged);
            this.skillValuePolearm = AddNumber("Polearm", 260, 92, 0, 1000, this.skillValuePolearm_ValueChanged);
            this.skillValueBow = AddNumber("Bow", 260, 120, 0, 1000, this.skillValueBow_ValueChanged);
            this.skillValueCrossbow = AddNumber("Crossbow", 260, 148, 0, 1000, this.skillValueCrossbow_ValueChanged);
            this.skillValueThrowing = AddNumber("Throwing", 260, 176, 0, 1000, this.skillValueThrowing_ValueChanged);
            this.skillValueRiding = AddNumber("Riding", 260, 204, 0, 1000, this.skillValueRiding_ValueChanged);
            this.skillValueAthletics = AddNumber("Athletics", 260, 232, 0, 1000, this.skillValueAthletics_ValueChanged);
            this.skillValueCrafting = AddNumber("Crafting", 260, 260, 0, 1000, this.skillValueCrafting_ValueChanged);
            this.skillValueScouting = AddNumber("Scouting", 260, 288, 0, 1000, this.skillValueScouting_ValueChanged);
            this.skillValueTactics = AddNumber("Tactics", 260, 316, 0, 1000, this.skillValueTactics_ValueChanged);
            this.skillValueRoguery = AddNumber("Roguery", 260, 344, 0, 1000, this.skillValueRoguery_ValueChanged);
            this.skillValueCharm = AddNumber("Charm", 260, 372, 0, 1000, this.skillValueCharm_ValueChanged);
            this.skillValueLeadership = AddNumber("Leadership", 260, 400, 0, 1000, this.skillValueLeadership_ValueChanged);
            this.skillValueTrade = AddNumber("Trade", 260, 428, 0, 1000, this.skillValueTrade_ValueChanged);
            this.skillValueSteward = AddNumber("Steward", 260, 456, 0, 1000, this.skillValueSteward_ValueChanged);
            this.skillValueMedicine = AddNumber("Medicine", 260, 484, 0, 1000, this.skillValueMedicine_ValueChanged);
            this.skillValueEngineering = AddNumber("Engineering", 260, 512, 0, 1000, this.skillValueEngineering_ValueChanged);
            this.foc1 = AddNumber(null, 340, 36, 0, 10, this.foc1_ValueChanged);
            this.foc2 = AddNumber(null, 340, 64, 0, 10, this.foc2_ValueChanged);
            this.foc3 = AddNumber(null, 340, 92, 0, 10, this.foc3_ValueChanged);
            this.foc4 = AddNumber(null, 340, 120, 0, 10, this.foc4_ValueChanged);
            this.foc5 = AddNumber(null, 340, 148, 0, 10, this.foc5_ValueChanged);
            this.foc6 = AddNumber(null, 340, 176, 0, 10, this.foc6_ValueChanged);
            this.foc7 = AddNumber(null, 340, 204, 0, 10, this.foc7_ValueChanged);
            this.foc8 = AddNumber(null, 340, 232, 0, 10, this.foc8_ValueChanged);
            this.foc9 = AddNumber(null, 340, 260, 0, 10, this.foc9_ValueChanged);
            this.foc10 = AddNumber(null, 340, 288, 0, 10, this.foc10_ValueChanged);
            this.foc11 = AddNumber(null, 340, 316, 0, 10, this.foc11_ValueChanged);
            this.foc12 = AddNumber(null, 340, 344, 0, 10, this.foc12_ValueChanged);
            this.foc13 = AddNumber(null, 340, 372, 0, 10, this.foc13_ValueChanged);
            this.foc14 = AddNumber(null, 340, 400, 0, 10, this.foc14_ValueChanged);
            this.foc15 = AddNumber(null, 340, 428, 0, 10, this.foc15_ValueChanged);
            this.foc16 = AddNumber(null, 340, 456, 0, 10, this.foc16_ValueChanged);
            this.foc17 = AddNumber(null, 340, 484, 0, 10, this.foc17_ValueChanged);
            this.foc18 = AddNumber(null, 340, 512, 0, 10, this.foc18_ValueChanged);

            this.Controls.Add(new Label { Text = "Perks within reach (checked: held)", Location = new Point(520, 12), AutoSize = true });
            this.perkBox = new CheckedListBox { Location = new Point(520, 36), Size = new Size(260, 500), CheckOnClick = true, DisplayMember = "Name" };
            this.perkBox.ItemCheck += new ItemCheckEventHandler(this.perkBox_ItemCheck);
            this.Controls.Add(this.perkBox);

            this.Controls.Add(this.label47);
            this.Controls.Add(this.listBox3);
            this.listBox3.BringToFront();
            this.ClientSize = new Size(800, 610);
            this.Text = "EditLord";
            this.Load += new EventHandler(this.EditLordForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.EditLordForm_FormClosed);
            this.ResumeLayout(false);
        }

        // One labelled number box; the label stands left of the box, or is left out where text is null.
        private NumericUpDown AddNumber(string text, int x, int y, int minimum, int maximum, EventHandler valueChanged)
        {
            if (text != null)
            {
                this.Controls.Add(new Label { Text = text, Location = new Point(x, y + 3), AutoSize = true });
            }
            NumericUpDown number = new NumericUpDown { Location = new Point(x + 100, y), Width = 70, Minimum = minimum, Maximum = maximum };
            number.ValueChanged += valueChanged;
            this.Controls.Add(number);
            return number;
        }

        private Button AddButton(string text, int x, int y, EventHandler click)
        {
            Button button = new Button { Text = text, Location = new Point(x, y), Size = new Size(220, 26) };
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }

        internal Label label47;
        internal ListBox listBox3;
        internal ListBox listBox4;
        internal CheckedListBox perkBox;
        internal Button buttonBringMe, button4, button6, button7, button10, button13, button17, completeAll;
        internal NumericUpDown numValueRenown, numValueInfluence;
        internal NumericUpDown numHeroTraitValor, numHeroTraitMercy, numHeroTraitCalculating, numHeroTraitGenerosity;
        internal NumericUpDown skillValueOneHanded, skillValueTwoHanded, skillValuePolearm, skillValueBow, skillValueCrossbow,
            skillValueThrowing, skillValueRiding, skillValueAthletics, skillValueCrafting, skillValueScouting, skillValueTactics,
            skillValueRoguery, skillValueCharm, skillValueLeadership, skillValueTrade, skillValueSteward, skillValueMedicine,
            skillValueEngineering;
        internal NumericUpDown foc1, foc2, foc3, foc4, foc5, foc6, foc7, foc8, foc9, foc10, foc11, foc12, foc13, foc14, foc15,
            foc16, foc17, foc18;
    }
}
