namespace ConfigurationService {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ConfigurationFile {
        
        private ConfigurationFileSetting[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Setting", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ConfigurationFileSetting[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
