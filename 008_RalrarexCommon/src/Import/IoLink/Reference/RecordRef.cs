/*
 * Wraps a UI record-item reference, passing its variableId to ReferenceBase and exposing its
 * access-right restriction as DataItem.AccessRights.
 */
using System;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Common.Import.IoLink.Reference
{
	public class RecordRef : ReferenceBase
	{
		public RecordRef(UIRecordItemRefT xRef)
			: base(xRef.variableId)
		{
			XRef = xRef;
		}

		public UIRecordItemRefT XRef { get; }

		public DataItem.AccessRights Access
		{
			get
			{
				// An absent restriction gives Unknown. Any enum value other than ro, rw or wo
				// throws, with that value's name as the message.
				if (!XRef.accessRightRestrictionSpecified)
				{
					return DataItem.AccessRights.Unknown;
				}

				switch (XRef.accessRightRestriction)
				{
					case AccessRightsT.ro:
						return DataItem.AccessRights.RO;
					case AccessRightsT.rw:
						return DataItem.AccessRights.RW;
					case AccessRightsT.wo:
						return DataItem.AccessRights.WO;
					default:
						throw new InvalidOperationException(XRef.accessRightRestriction.ToString());
				}
			}
		}
	}
}
