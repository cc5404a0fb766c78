using System.Collections.Generic;
using System.Linq;

namespace BrilaRa.Model
{
    /// <summary>
    /// The relation stereotypes of the TELTETIX toolbox, by the layer they belong to. A layer's
    /// diagram hides the relations of the other layers.
    /// </summary>
    public static class TELTETIXConstants
    {
        public static readonly List<string> ListTELTETIXInformationLayerRelations = new List<string> { "Information Flow", "Data Mapping" };
        public static readonly List<string> ListTELTETIXCommunicationLayerRelations = new List<string> { "Communication Channel", "Protocol Binding" };
        public static readonly List<string> ListTELTETIXComponentLayerRelations = new List<string> { "Component Link", "Deployment" };

        public static readonly List<string> ListTELTETIXAllRelations = ListTELTETIXInformationLayerRelations
            .Concat(ListTELTETIXCommunicationLayerRelations)
            .Concat(ListTELTETIXComponentLayerRelations).ToList();
    }
}
