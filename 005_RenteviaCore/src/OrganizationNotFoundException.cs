/*
 * A KeyServerException whose message is SecStrings' organisation-not-found description.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
	public class OrganizationNotFoundException : KeyServerException
	{
		public OrganizationNotFoundException()
		{ }

		public override string Message => SecStrings.DESC_OrganisationNotFound;
	}
}
