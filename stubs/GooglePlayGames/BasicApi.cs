// Stand-in for Google Play Games' BasicApi (client configuration): the configuration only remembers
// whether saved games were enabled.
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork
    }

    public class PlayGamesClientConfiguration
    {
        public bool savedGamesEnabled;

        public class Builder
        {
            private PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration();

            public Builder EnableSavedGames()
            {
                configuration.savedGamesEnabled = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return configuration;
            }
        }
    }
}
