/*
 * Builds a text dump of an object's instance fields, public and non-public, read by reflection.
 */
using System.Linq;
using System.Reflection;

namespace syneTia
{
    public class BaseData
    {
        protected string GetDescription(object sender, bool containNull, bool containTypeName)
        {
            var fields = sender.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // For fields a=1 and b=null, this gives " a:1 b:" when nulls are included and " a:1"
            // when they are left out.
            string contents = containNull ? fields.Aggregate("", (current, fieldInfo) => current + string.Format(" {0}:{1}", fieldInfo.Name, fieldInfo.GetValue(sender))) : fields.Where(fieldInfo => fieldInfo.GetValue(sender) != null).Aggregate("", (current, fieldInfo) => current + string.Format(" {0}:{1}", fieldInfo.Name, fieldInfo.GetValue(sender)));
            return containTypeName ? "Class:" + sender.GetType().Name + ", Content={" + contents + "}" : contents;
        }
    }
}
