/*
 * How a purchase jump happened, with explicit values 0 to 2.
 */
namespace DuplicateFileDeleter.Enums.GA
{
    public enum BuyJumpType
    {
        None = 0,
        Direct = 1,
        Indirect = 2,
    }
}
