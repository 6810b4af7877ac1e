/*
 * The values that sign a call: CommonParamModel for the signed norriNia headers, and
 * EsCommonParamModel, a ParamModel that adds the ES services' app id, timestamp and signature.
 */
using System.Runtime.CompilerServices;

namespace syneTia
{
    public class CommonParamModel
    {
        public string Appid { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string ActionName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string AppKey { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }

    public class EsCommonParamModel : ParamModel
    {
        public string Appid { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string Timestamp { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string Sign { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
