// Stand-in for the brainCloud client's Platform: the device platforms a push token is registered for.
namespace BrainCloud.Common
{
    public class Platform
    {
        public static readonly Platform GooglePlayAndroid = new Platform("ANG");
        public static readonly Platform iOS = new Platform("IOS");

        private readonly string name;

        private Platform(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
