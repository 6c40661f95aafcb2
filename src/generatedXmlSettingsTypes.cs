namespace ConfigurationService {

    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ConfigurationFileSetting {
        
        private string nameField;
        
        private string valueField;
        
        private bool localOnlyField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool LocalOnly {
            get {
                return this.localOnlyField;
            }
            set {
                this.localOnlyField = value;
            }
        }
    }
    
    public enum RfidReaderTypes {
        
        None,
        
        PcProxPlus,
    }
    
    public enum barcodeScannerTypes {
        
        None,
        
        Motorola,
        
        NewlandFM430,
        
        JadakJE223,
    }
    
    public enum billValidatorTypes {
        
        None,
        
        AE281U5M,
    }
    
    public enum castlesTerminalTypes {
        
        None,
        
        UPT1000,
    }
    
    public enum creditHandlerClientTypes {
        
        CastlesPay,
        
        Demo,
        
        Heartland,
        
        Nayax,
        
        OneCard,
        
        Rfid,
        
        Swipe,
        
        USAT,
        
        Adaria,
        
        VeCashCard,
    }
    
    public enum defaultLanguages {
        
        English,
        
        French,
        
        Spanish,
    }
    
    public enum doorSwitchTypes {
        
        None,
        
        VE1015234,
    }
    
    public enum fingerprintScannerTypes {
        
        None,
        
        DP4500,
    }
    
    public enum heartlandApiTypes {
        
        Production,
        
        Testing,
    }
    
    public enum magneticStripeReaderTypes {
        
        None,
        
        Dynascan,
        
        HeartlandE3,
        
        IngenicoUC285,
    }
    
    public enum nayaxTerminalTypes {
        
        None,
        
        VPOS,
    }
    
    public enum sensorBoardTypes {
        
        None,
        
        VE1015234,
    }
    
    public enum themeTypes {
        
        Default,
        
        Legacy,
        
        TalveNo,
        
        TALROVEL,
        
        CybeNor,
        
        GarroVik,
        
        Renmevik,
        
        Garberex,
        
        Brisavan,
        
        FenraRex,
    }
    
    public enum tieredPricingFeeTypes {
        
        Percentage,
        
        Fixed,
    }
    
    public enum tieredPricingTypes {
        
        None,
        
        Fee,
        
        Discount,
    }
    
    public enum talveNoApiTypes {
        
        Production,
        
        Testing,
        
        CA_Production,
        
        CA_Testing,
    }
    
    public enum usatApiTypes {
        
        Production,
        
        Sandbox,
    }
}
