// Stand-in for the maker's framework (Cobra.Util.PluginParam): reads XML written by
// DataSet.WriteXml into a data set.
using System.Data;
using System.IO;

namespace Cobra.Util
{
    public static class PluginParam
    {
        public static void ReadXml(DataSet dataSet, string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                dataSet.ReadXml(reader);
            }
        }
    }
}
