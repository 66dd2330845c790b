using System.Collections.Generic;

namespace Elsazo.CF.MatrixMobileXDock.Consol
{
	/// <summary>
	/// A destination entity with every alias its shipments carry.
	/// </summary>
	public class DestinationObject
	{
		public int EntityId;
		public string Name;
		public List<string> Aliases = new List<string>();

		public DestinationObject(int entityId, string name, string alias)
		{
			EntityId = entityId;
			Name = name;
			Aliases.Add(alias);
		}
	}
}
