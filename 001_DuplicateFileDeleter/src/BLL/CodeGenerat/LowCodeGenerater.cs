using DuplicateFileDeleter.Enums.DuplicateFile;


namespace DuplicateFileDeleter.BLL.CodeGenerat
{
    /// <summary>
    /// Registers under CodeType.LowCode, so the file hash comes from GeneratWholeCode.
    /// </summary>
    public class LowCodeGenerater : CodeGenerater
    {
        public override CodeType CodeType { get { return CodeType.LowCode; } }

        protected override uint BlockCount { get { return default(uint); } }

        protected override uint LengthPercent { get { return default(uint); } }
    }
}
