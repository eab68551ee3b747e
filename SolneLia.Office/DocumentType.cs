namespace SolneLia.Office
{
    /// <summary>
    /// Kind of a file kept in Document_List.DocumentType (0 = plain file).
    /// </summary>
    public enum DocumentType
    {
        文件,
        图片,
        音频,
        视频,
        压缩包
    }
}
