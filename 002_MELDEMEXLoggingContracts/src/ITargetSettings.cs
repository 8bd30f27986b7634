/*
 * Shared settings for one log target; union keys 0 and 1 let MessagePack pack and restore the
 * concrete type.
 */
using System.Collections.Generic;
using MessagePack;

namespace MELDEMEX.Logging.Contracts
{
    [Union(0, typeof(ElasticSearchSettings))]
    [Union(1, typeof(SplunkSettings))]
    public interface ITargetSettings
    {
        bool IsEnabled { get; set; }

        bool IsStructured { get; set; }

        IDictionary<string, string> ExtraFields { get; }
    }
}
