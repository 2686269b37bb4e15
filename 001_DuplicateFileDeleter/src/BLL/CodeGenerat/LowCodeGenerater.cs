using DuplicateFileDeleter.Enums.DuplicateFile;


namespace DuplicateFileDeleter.BLL.CodeGenerat
{
    /// <summary>
    /// Registers under CodeType.Low, so the file hash comes from GeneratWholeCode.
    /// </summary>
    public class LowCodeGenerater : CodeGenerater
    {
        public override CodeType CodeType { get { return CodeType.Low; } }

        protected override uint BlockCount { get { return 4; } }

        protected override uint LengthPercent { get { return 1; } }
    }
}
