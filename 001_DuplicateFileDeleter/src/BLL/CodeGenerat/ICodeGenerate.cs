/*
 * Contract for producing a FeatureCode from a scanned file, with CodeType naming which kind of
 * code an implementation makes.
 */
namespace DuplicateFileDeleter.BLL.CodeGenerat
{
    using DuplicateFileDeleter.Enums.DuplicateFile;
    using DuplicateFileDeleter.Models.Scan;
    using CodeType = DuplicateFileDeleter.Enums.DuplicateFile.CodeType;
    
    
    public interface ICodeGenerate
    {
        
        CodeType CodeType { get; }
        
        FeatureCode Generate(IScanFileInfo fileInfo);
    }
}
