/*
 * Selects the WholeFile code type, so GenerateCode takes the file hash from
 * Hasher.CombineAndHashFileBlocks, sampling four blocks over one percent.
 */
using DuplicateFileDeleter.Enums.DuplicateFile;


namespace DuplicateFileDeleter.BLL.CodeGenerat
{
    public class WholeCodeGenerater : CodeGenerater
    {
        public override CodeType CodeType { get { return CodeType.WholeFile; } }
        protected override uint BlockCount { get { return 4; } }
        protected override uint LengthPercent { get { return 1; } }
    }
}
