/*
 * Creates conversion jobs, or detects them from given root folders within a session.
 */
using System.Collections.Generic;
using Rentevia.Core.ISessions;

namespace Rentevia.Core.IImporter
{
    public interface IConversionService
    {
        IConversionJob CreateConversionJob();

        List<IConversionJob> DetectConversionJobs(List<IRootFolder> rootFolders, ISession session);
    }
}
