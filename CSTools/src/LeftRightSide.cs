namespace CSTools
{
    /// <summary>
    /// Strana tabuľky: Def (Ndef) = podľa ruky oblúka, Left/Right = vynútená strana
    /// </summary>
    public enum LeftRightSide
    {
        Def, Ndef = Def,
        Left, left = Left,
        Right, right = Right
    }
}
