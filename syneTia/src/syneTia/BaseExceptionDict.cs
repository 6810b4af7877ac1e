using System.Collections.Generic;

namespace syneTia
{
    /// <summary>
    ///     异常基类包
    /// </summary>
    public class BaseExceptionDict : Dictionary<string, BaseExceptionEntity>
    {
    }
}
