/*
 * Plain list of ResourceSchemaType entries that adds no members of its own.
 */
namespace SolsaVio
{
	using System.Collections.Generic;


    public class ResourceSchemaTypeCollection : List<ResourceSchemaType>
	{
	}
}
