namespace UniLocalisation{

    /// <summary>
    /// Case forced on a text: None leaves it as it is.
    /// </summary>
    public enum ETextCase{
        None,
        UpperCase,
        LowerCase
    }
}
