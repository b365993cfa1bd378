using TaleWorlds.CampaignSystem;

namespace EditLord
{
    public class HeroInfo
    {
        public Hero hero;
        private readonly string name;

        public HeroInfo(string name, Hero hero)
        {
            this.name = name;
            this.hero = hero;
        }

        // The hero list shows each entry by its name.
        public override string ToString()
        {
            return this.name;
        }
    }
}
