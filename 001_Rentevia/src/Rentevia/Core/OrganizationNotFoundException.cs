/*
 * A key server error whose Message is always the localized organisation-not-found description.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
	public class OrganizationNotFoundException : KeyServerException
	{
		public OrganizationNotFoundException()
		{
		}
		public override string Message
		{
			get
			{
				return SecStrings.DESC_OrganisationNotFound;
			}
		}
	}
}
