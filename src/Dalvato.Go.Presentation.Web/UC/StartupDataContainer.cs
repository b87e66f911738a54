namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// The startup data a page hands its client script (serialized into the global startUpData): a named
    /// type in place of an anonymous one, so a list inside it serializes as a list. Written from its callers
    /// (the template import/export popup); the client reads the list as startUpData.Data, as 009's copy sends it.
    /// </summary>
    public class StartupDataContainer<T>
    {
        public StartupDataContainer(T data)
        {
            Data = data;
        }

        public T Data { get; set; }
    }

    /// <summary>
    /// The startup data of the popups that hand their client four lists (the add-device popup: device models,
    /// family addresses, OCU addresses, devices already present), as Data1 to Data4.
    /// </summary>
    public class JsStartupDataContainer<T1, T2, T3, T4>
    {
        public JsStartupDataContainer(T1 data1, T2 data2, T3 data3, T4 data4)
        {
            Data1 = data1;
            Data2 = data2;
            Data3 = data3;
            Data4 = data4;
        }

        public T1 Data1 { get; set; }

        public T2 Data2 { get; set; }

        public T3 Data3 { get; set; }

        public T4 Data4 { get; set; }
    }
}
