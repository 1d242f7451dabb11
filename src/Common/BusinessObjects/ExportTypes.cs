namespace TelreTia.Common.BusinessObjects
{
    /// <summary>
    /// How a department exchanges its weighings with an ERP system (Export: none beyond the program's own export).
    /// </summary>
    public enum ExportTypes
    {
        Export,
        Import,
        MAXit,
        FileWeb,
        Scanola,
        Navision,
        FileInFileOutGeneric,
        FileInFileOutCalleren,
        AxaptaInAxaptaOutV1,
        AxaptaInAxaptaOutV2,
        AxaptaGeneric,
        AxaptaMinerals,
        AxaptaWaste,
        PKLWS,
        Sitos,
        VismaBusiness,
        PA,
        SAMM,
        Philro,
        Dalrerel,
        Concorde,
        Bribefen,
        CallerenXML,
        ElvatraXML,
        Focus,
        Benninghoven,
        Brise,
        SAPXML,
        Norvanor,
        Pridador,
        SaltWorks,
        XLedger,
        InforM3,
        AxaptaAX,
        Webgate,
        Keystone,
        KeystoneV2,
        Briretro,
        Agresso_QE,
        PoerOffice,
        UBW,
        SkogData,
        AMCS
    }
}
