namespace syneTia
{
    /// <summary>
    ///     异常实体类，BaseExceptionDict 的值
    /// </summary>
    public class BaseExceptionEntity : BaseDataEntity
    {
    }
}
