/*
 * Enumerates sort choices: ascending and descending pairs for name, three timestamps and size,
 * plus encryption state and type.
 */
namespace Rentevia.Core.Location
{
	public enum BrowserItemSortingType
	{
        AZ,
        ZA,
        ModifiedNew,
        ModifiedOld,
        CreatedNew,
        CreatedOld,
        AccessedNew,
        AccessedOld,
        SizeBig,
        SizeSmall,
        Encrypted,
        Unencrypted,
        Type,
	}
}
