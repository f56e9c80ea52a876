/*
 * Holds a project's identity and properties for XML serialization: the class attributes make
 * Project the root element in its namespace, and XmlSerializer writes each public read-write
 * property below as a child element, in declaration order.
 */
using System;
using System.Xml.Serialization;

namespace CymeFen.SystemIntegrator.Common
{
    /// <summary>
    /// The project document (.dtl file): the project's identity and properties.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.vendor.example/schemas/SI5/Project")]
    [XmlRoot("Project", Namespace = "http://www.vendor.example/schemas/SI5/Project")]
    public class SI5Project
    {
        /// <summary>
        /// ProjectGuid is held as a plain string, so the serializer reads back whatever text is in
        /// the element without checking it as a GUID.
        /// </summary>
        public string ProjectGuid { get; set; }
        public string ProjectName { get; set; }
        public string ProjectNumber { get; set; }
        public string ClientName { get; set; }
        public string Designer { get; set; }
        public string SalesRep { get; set; }
        public string ProjectManager { get; set; }
        public string Owner { get; set; }
        public string ProjectStatus { get; set; }
        public decimal TotInstalledPrice { get; set; }
        public DateTime CreateDate { get; set; }
        public long Revision { get; set; }
        public bool Archived { get; set; }
    }
}
