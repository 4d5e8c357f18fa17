/*
 * Holds one shared HasNewSkins flag on a static instance.
 */
namespace CoinRush.Skins
{
    public class SkinsState
    {
        public static readonly SkinsState instance = new SkinsState();

        public bool HasNewSkins;
    }
}
