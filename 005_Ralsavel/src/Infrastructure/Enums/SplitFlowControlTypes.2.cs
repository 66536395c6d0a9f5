namespace Ralsavel.Infrastructure.Enums
{
    /// <summary>
    /// Members carry no explicit values, so inserting or reordering one changes the underlying
    /// numbers of every later member.
    /// </summary>
    public enum SplitFlowControlTypes
    {
        None,
        One,
        Two,
        Four,
        Five,
        Six,
        Eight,
        Ten,
        Twenty,
        Forty,
        OneHundred
    }
}
