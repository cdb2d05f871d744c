/*
 * Pairs a name with a skill level cast straight from an integer index; firstLayout and lastLayout
 * start at -1.
 */
namespace ZalraNix.RushHour
{
    public class Level
    {
        public RushHourForm.SkillLevel skillLevel;

        public string levelName;
        public int firstLayout = -1;
        public int lastLayout = -1;

        // constructors
        public Level(int index, string name)
        {
            this.skillLevel = (RushHourForm.SkillLevel)index;
            this.levelName = name;
        }
    }    // Level class
}
