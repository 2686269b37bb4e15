/*
 * Looks up or builds feature-code generators by CodeType. The static constructor fills a registry
 * with one instance of each concrete CodeGenerater subclass through ExcuterFactory.Init. Generate
 * reuses those shared instances, while Create returns a new instance on each call.
 */
using DuplicateFileDeleter.BLL.CodeGenerat;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Scan;
using CodeType = DuplicateFileDeleter.Enums.DuplicateFile.CodeType;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DuplicateFileDeleter.BLL.Factory
{
    /// <summary>
    /// Holds one shared generator per concrete CodeGenerater subclass, keyed by its
    /// runtime type and filled by the static constructor.
    /// </summary>
    public class CodeGeneraterFactory : ExcuterFactory<CodeGenerater>
    {
        private static readonly Dictionary<Type, CodeGenerater> codeGeneraters = new Dictionary<Type, CodeGenerater>();

        static CodeGeneraterFactory()
        {
            Init(codeGeneraters);
        }

        public static FeatureCode Generate(IScanFileInfo fileInfo, CodeType codeType)
        {
            // SingleOrDefault throws when two generators share the CodeType; when none matches,
            // the default pair has a null Value, so the Generate call throws.
            return codeGeneraters.SingleOrDefault(o => o.Value.CodeType == codeType).Value.Generate(fileInfo);
        }

        public static CodeGenerater Create(CodeType codeType)
        {
            // Each candidate type is instantiated once just to read its CodeType, and the matching
            // type is then instantiated again below.
            var type = GetExcuterTypes().Where(c => { return c.IsClass && c.IsAbstract == false && c.IsSubclassOf(typeof(CodeGenerater)); }).SingleOrDefault(o => (CreateObject(o) as CodeGenerater).CodeType == codeType);
            return ExcuterFactory<CodeGenerater>.CreateObject(type) as CodeGenerater;
        }
    }
}
