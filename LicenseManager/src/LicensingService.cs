/// <summary>
/// Acts as a SOAP-over-HTTP client for a licensing server, exposing three operations (Validate,
/// Register, Unregister), each as a blocking call and as a Begin/End asynchronous pair. Every call
/// gets its operation name from StringDecryptor.Decrypt and hands the arguments to the base class's
/// Invoke or BeginInvoke, which posts the request to Url. A constructor sets Url, and each End
/// method must be given the IAsyncResult returned by its matching Begin call.
/// </summary>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="Elrora.Licensing ServerSoap", Namespace="http://www.elrora.com/licensing/")]
public class LicensingService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    /// <summary>
    /// Takes the server address from StringDecryptor.Decrypt, so requests go to that endpoint
    /// unless the caller uses the url overload.
    /// </summary>
    public LicensingService() {
        this.Url = StringDecryptor.Decrypt("");
    }
    
    /// <summary>
    /// Creates the client for the licence server at url (the address above is hidden and empty).
    /// </summary>
    public LicensingService(string url) {
        this.Url = url;
    }
    
    /// <summary>
    /// This attribute supplies the SOAP action and namespaces, and the Wrapped style sends the
    /// three arguments as child elements of one request element.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.elrora.com/licensing/Validate", RequestNamespace="http://www.elrora.com/licensing/", ResponseNamespace="http://www.elrora.com/licensing/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string Validate(string licenseKey, string machineId, string extraData) {
        // The base class finds this method's SOAP settings by the name passed to Invoke, so that
        // name must match this proxy method's own name.
        string methodName = StringDecryptor.Decrypt("\f;63>;.?");
        // The array order must follow the parameter order, because arguments are serialized by
        // position.
        object[] result = this.Invoke(methodName, new object[] {
                    licenseKey,
                    machineId,
                    extraData});
        // The first element of the reply array carries the server's return value.
        return ((string)(result[0]));
    }
    
    public System.IAsyncResult BeginValidate(string licenseKey, string machineId, string extraData, System.AsyncCallback callback, object asyncState) {
        // Uses the same name as Validate, so the asynchronous request carries the same SOAP
        // settings.
        string methodName = StringDecryptor.Decrypt("\f;63>;.?");
        return this.BeginInvoke(methodName, new object[] {
                    licenseKey,
                    machineId,
                    extraData}, callback, asyncState);
    }
    
    public string EndValidate(System.IAsyncResult asyncResult) {
        // EndInvoke waits for the reply if it has not arrived and rethrows any error raised by the
        // call.
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.elrora.com/licensing/Register", RequestNamespace="http://www.elrora.com/licensing/", ResponseNamespace="http://www.elrora.com/licensing/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void Register(string licenseKey, string machineId) {
        // Nothing is returned, but Invoke still throws when the server replies with a fault.
        string methodName = StringDecryptor.Decrypt("\b?=3).?(");
        this.Invoke(methodName, new object[] {
                    licenseKey,
                    machineId});
    }
    
    public System.IAsyncResult BeginRegister(string licenseKey, string machineId, System.AsyncCallback callback, object asyncState) {
        string methodName = StringDecryptor.Decrypt("\b?=3).?(");
        return this.BeginInvoke(methodName, new object[] {
                    licenseKey,
                    machineId}, callback, asyncState);
    }
    
    public void EndRegister(System.IAsyncResult asyncResult) {
        // The results are discarded; this call only waits for completion and surfaces any error.
        this.EndInvoke(asyncResult);
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.elrora.com/licensing/Unregister", RequestNamespace="http://www.elrora.com/licensing/", ResponseNamespace="http://www.elrora.com/licensing/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void Unregister(string licenseKey, string machineId) {
        // Must resolve to this method's name so Invoke picks up the Unregister attribute.
        string methodName = StringDecryptor.Decrypt("\u000F4(?=3).?(");
        this.Invoke(methodName, new object[] {
                    licenseKey,
                    machineId});
    }
    
    public System.IAsyncResult BeginUnregister(string licenseKey, string machineId, System.AsyncCallback callback, object asyncState) {
        string methodName = StringDecryptor.Decrypt("\u000F4(?=3).?(");
        return this.BeginInvoke(methodName, new object[] {
                    licenseKey,
                    machineId}, callback, asyncState);
    }
    
    public void EndUnregister(System.IAsyncResult asyncResult) {
        // Called only to wait for completion and to surface any error from the call.
        this.EndInvoke(asyncResult);
    }
}
