namespace Ralrarex.Common.Import.IoLink.Reference
{
	/// <summary>
	/// A reference from the user interface of a description file to one of its variables.
	/// </summary>
	public abstract class ReferenceBase
	{
		protected ReferenceBase(string variableId)
		{
			VariableId = variableId;
		}

		public string VariableId { get; }
	}
}
