/*
 * Enumerates Alpha, Beta, Gamma and SimpleModule as the int values 0 to 3.
 */
namespace App
{
    public enum Phase : int
    {
        Alpha,
        Beta,
        Gamma,
        SimpleModule,
    }
}
