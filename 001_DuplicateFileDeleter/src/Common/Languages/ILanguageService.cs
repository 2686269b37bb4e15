/*
 * Contract for a language service. It lists the available languages and the current one, and takes
 * a root element and resource URIs in Init. It switches language by name, reports changes through
 * LanguageChangedEvent, and reads or sets strings by key, optionally relative to an element. It
 * also stores a register key for the language name and exposes default resource dictionaries for
 * an element or an assembly.
 */
namespace DuplicateFileDeleter.Common.Languages
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;
    
    
    public interface ILanguageService
    {
        
        event EventHandler<LanguageChangedEventArgs> LanguageChangedEvent;
        
        System.Collections.Generic.List<LanguageItemInfo> Languages { get; }
        
        LanguageItemInfo CurrentInfo { get; }
        
        void SetLanguageRegisterKey(string registerKey);
        
        string GetRegisterLanguageName();
        
        void Init(System.Windows.FrameworkElement root, System.Collections.Generic.List<System.Uri> uris);
        
        void ChangeLanguage(string name);
        
        string GetString(string key, System.Windows.FrameworkElement root);
        
        string GetString(string key);
        
        void SetString(string key, string value);
        
        System.Windows.ResourceDictionary GetDefaultResourceDictionary(System.Windows.FrameworkElement root);
        
        System.Windows.ResourceDictionary[] GetDefaultResourceDictionarys(System.Reflection.Assembly assembly);
    }
}
