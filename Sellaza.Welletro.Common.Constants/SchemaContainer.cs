namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// XML schema (namespace and version) of an ISO 20022 container file.
    /// </summary>
    public enum SchemaContainer
    {
        Unknown = 0,
        Container,
        ContainerFTA,
        ContainerVersion01,
        ContainerVersion01_02,
        ContainerVersion01_03,
        ContainerVersion02,
        ContainerVersion03,
        ContainerVersion03_01
    }
}
