using System.Collections.Generic;
using JALNOTIX.Core.Properties;

namespace JALNOTIX.Core.Initialization
{
    /// <summary>
    /// Описывает имена дополнительных свойств при экспорте персонала в выгрузку.
    /// На данный момент кол-во дополнительных свойств совпадает с макросом olimposs
    /// </summary>
    public static class EmployeeAdditionalPropertiesInfo
    {
        public static readonly string[] AdditionalPropertiesNames = new string[] 
        { 
            "AdditionalProperty_0", 
            "AdditionalProperty_1", 
            "AdditionalProperty_2", 
            "AdditionalProperty_3", 
            "AdditionalProperty_4" 
        };
        public static string Names = Settings.Default.EmployeeAdditionalPropertiesNames;
        /// <summary>
        /// Maps each configured name, in order, to the next slot name. Blanks take no slot: e.g.
        /// "A##B" gives A→AdditionalProperty_0 and B→AdditionalProperty_1.
        /// </summary>
        public static IDictionary<string,string> GetMap() {
            var map = new Dictionary<string, string>();
            if(!string.IsNullOrWhiteSpace(Names)) {
                // Names - имена через '#', которые по порядку соответствуют AdditionalPropertiesNames
                // AdditionalPropertiesNames - величина постоянная (размер массива описывает беккенд)
                var names = Names.Split('#');
                var i = 0;
                foreach(var name in names) {
                    if(string.IsNullOrWhiteSpace(name)) {
                        continue;
                    }
                    // More than five non-blank names runs past the array and throws; a repeated
                    // name throws from Dictionary.Add.
                    map.Add(name, AdditionalPropertiesNames[i]);
                    ++i;
                }
            }
            return map;
        }
    }
}
