/*
 * Turns a build type value into a Build object that gives its platform and default locale. Create
 * is the only way to get one, because the constructor is protected and every subclass is private
 * and nested. Config calls Create with the build type it read. Ios and Android use a "ru" default
 * locale, while Develop, Web, IosInt and AndroidInt keep the base "en".
 */
using System.ComponentModel;

namespace Evtedor.Configuration
{
    public abstract class Build
    {
        /// <summary>
        /// Read from the config's buildType field. A new value also needs a case in Create, or
        /// Create will throw for it.
        /// </summary>
        public enum BuildType
        {
            Android,
            AndroidInt,
            Develop,
            Ios,
            IosInt,
            Web,
        }

        /// <summary>
        /// Each subclass returns a constant, so Id always matches the case that built it.
        /// </summary>
        public abstract BuildType Id { get; }
        /// <summary>
        /// IosInt shares Ios's platform and AndroidInt shares Android's, so code that branches on
        /// PlatformType cannot tell the pairs apart; only Id can.
        /// </summary>
        public abstract PlatformType PlatformType { get; }

        protected Build() {}

        public static Build Create( BuildType type )
        {
            switch( type )
            {
                case BuildType.Develop:
                    return new DevelopBuild();
                case BuildType.Ios:
                    return new IosBuild();
                case BuildType.IosInt:
                    return new IosIntBuild();
                case BuildType.Android:
                    return new AndroidBuild();
                case BuildType.AndroidInt:
                    return new AndroidIntBuild();
                case BuildType.Web:
                    return new WebBuild();
                default:
                    // Reached by a value with no case, such as (BuildType)42 cast from an integer.
                    throw new InvalidEnumArgumentException( string.Format( "Unknown BuildType value: {0}", type ) );
            }
        }

        /// <summary>
        /// Only IosBuild and AndroidBuild override this, so every other build type uses "en".
        /// </summary>
        public virtual string DefaultLocale { get { return "en"; } }

        private class DevelopBuild : Build
        {
            public DevelopBuild() {}

            public override BuildType Id { get { return BuildType.Develop; } }
            public override PlatformType PlatformType { get { return PlatformType.Develop; } }
        }

        private class IosBuild : Build
        {
            public IosBuild() {}

            public override BuildType Id { get { return BuildType.Ios; } }
            public override PlatformType PlatformType { get { return PlatformType.Ios; } }
            public override string DefaultLocale { get { return "ru"; } }
        }

        private class IosIntBuild : Build
        {
            public IosIntBuild() {}

            public override BuildType Id { get { return BuildType.IosInt; } }
            public override PlatformType PlatformType { get { return PlatformType.Ios; } }
        }

        private class AndroidBuild : Build
        {
            public AndroidBuild() {}

            public override BuildType Id { get { return BuildType.Android; } }
            public override PlatformType PlatformType { get { return PlatformType.Android; } }
            public override string DefaultLocale { get { return "ru"; } }
        }

        private class AndroidIntBuild : Build
        {
            public AndroidIntBuild() {}

            public override BuildType Id { get { return BuildType.AndroidInt; } }
            public override PlatformType PlatformType { get { return PlatformType.Android; } }
        }

        private class WebBuild : Build
        {
            public WebBuild() {}

            public override BuildType Id { get { return BuildType.Web; } }
            public override PlatformType PlatformType { get { return PlatformType.Web; } }
        }
    }
}
