namespace Game.Character
{
    /// <summary>
    /// The player's levels and gem balance.
    /// </summary>
    public static class PlayerInfoManager
    {
        public static int VipLevel;
        public static int Level;
        public static int Gems;
    }
}
