/*
 * Enumerates ranks as ints: Unset is 0, the default of any Rank field, and First to Fourth are 1
 * to 4.
 */
namespace App
{
    public enum Rank : int
    {
        Unset,
        First,
        Second,
        Third,
        Fourth,
    }
}
