namespace CoinRush.Enums
{
    // How a pushed screen treats the screen beneath it.
    public enum ScreenPushMode
    {
        DeactivatePrevious,
        KeepPreviousActive
    }
}
