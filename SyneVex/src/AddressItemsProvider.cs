/*
 * Declares an empty class whose only member is a public parameterless constructor.
 */
using SolsaVio;
using VelleRa.Common;
namespace SyneVex
{
    class AddressItemsProvider
    {
        public AddressItemsProvider() { }
    }
}
