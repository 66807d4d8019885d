/*
 * Maps the Plan enum to display labels and to short names, and parses those short names back to
 * the enum. For the five named plans, FromString(ToString(p)) returns p.
 */
namespace Rentevia.Core.UserManagement
{
    public static class PlanHelper
    {
        /// <summary>
        /// Company's label has no product prefix, unlike the other four.
        /// </summary>
        public static string DisplayName(Plan plan)
        {
            switch (plan)
            {
                case Plan.Free: return "Rentevia Free";
                case Plan.Personal: return "Rentevia Personal";
                case Plan.Business: return "Rentevia Business";
                case Plan.Company: return "Company";
                case Plan.Enterprise: return "Rentevia Enterprise";
                default: return "Unknown";
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive. "free", null or any other text falls to
        /// Plan.Unknown.
        /// </summary>
        public static Plan FromString(string planString)
        {
            switch (planString)
            {
                case "Free": return Plan.Free;
                case "Personal": return Plan.Personal;
                case "Business": return Plan.Business;
                case "Company": return Plan.Company;
                case "Enterprise": return Plan.Enterprise;
                default: return Plan.Unknown;
            }
        }

        /// <summary>
        /// Unknown and any unnamed value give "Unknown", which FromString maps back to
        /// Plan.Unknown.
        /// </summary>
        public static string ToString(Plan type)
        {
            switch (type)
            {
                case Plan.Free: return "Free";
                case Plan.Personal: return "Personal";
                case Plan.Business: return "Business";
                case Plan.Company: return "Company";
                case Plan.Enterprise: return "Enterprise";
                default: return "Unknown";
            }
        }
    }
}
