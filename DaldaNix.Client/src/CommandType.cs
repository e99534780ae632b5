namespace DaldaNix
{
    /// <summary>
    /// 群设置窗体提交的命令，由 Global 转为服务器命令
    /// </summary>
    public enum CommandType
    {
        编辑群基础信息,
        编辑群名片,
        删除群用户,
        设置群用户
    }
}
