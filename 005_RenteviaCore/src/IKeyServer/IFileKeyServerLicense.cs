/*
 * License record naming a licensee and email, a validity period between start and end dates, and
 * key-value policies.
 */
using System;
using System.Collections.Generic;

namespace Rentevia.Core.IKeyServer
{
    public interface IFileKeyServerLicense
    {
        String Licensee { get; set; }
        String Email { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        List<IKeyServerPolicy> Policies { get; set; }
    }
}
