namespace GalriVia.DT
{
    public enum DTFormat
    {
        Default,                // yyyy-MM-dd HH:mm:ss
        DateTimeTerse,          // ToString("yyyyMMddHHmmss")
        DateTimeTerseToH,       // ToString("yyyyMMddHH")
        DateTimeTerseToM,       // ToString("yyyyMMddHHmm")
        OnlyDate,               // ToShortDateString 2004.07.12
        OnlyTime,               // ToLongTimeString 14:10:42
        DateToH,                // yyyy-MM-dd HH
        DateToM,                // yyyy-MM-dd HH:mm
        OnlyTimeH,              // HH:mm:ss
        OnlyTimeM               // HH:mm
    }
}
