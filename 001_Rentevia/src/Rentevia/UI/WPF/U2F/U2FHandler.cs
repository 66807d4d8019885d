/*
 * Answers version 1 "U2F_SIGN" requests from an input stream by running the native library through
 * a fixed sequence: global init, device handle init, device discovery, then one authenticate call
 * per challenge until one succeeds. A successful response carries the signed result; a failed one
 * carries the last failing status or an exception message, in both cases tagged with the request
 * id. Native state is released in finally on every path, so each request starts from a fresh
 * global init.
 */
using System;
using System.Reactive.Linq;
using Rentevia.Core.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Rentevia.UI.WPF.U2F
{
    //see https://developers.yubico.com/U2F/App_ID.html
    public class U2FHandler : IHandler
    {
        /// <summary>
        /// Filter applied by OnRegister; a request is handled only when both type and version
        /// match.
        /// </summary>
        public bool CanHandle([NotNull] Request request)
        {
            return (request.Type == "U2F_SIGN" && request.Version == 1);
        }

        public void OnRegister(IObservable<Message> inputStream, IObserver<Message> outputStream)
        {
            // Each matching request is processed synchronously on the thread that pushes it, and
            // the native calls block while the token is used.
            inputStream.OfType<Request>().Where(CanHandle).Subscribe(request =>
            {
                // Called before the try so that the finally block always pairs it with GlobalDone.
                U2FNative.GlobalInit(U2FNative.InitFlags.None);
                // Zero means no handle was created, which lets finally skip DevicesDone when
                // InitDevices failed or never ran.
                var devices = IntPtr.Zero;
                try
                {
                    // request.Data must be a JObject holding requestId and signRequests; a wrong
                    // type throws and is reported through the catch as an error response.
                    var signRequestData = (SignRequestData) ((JObject) request.Data).ToObject(typeof(SignRequestData));
                   
                    //discover devices
                    var status = U2FNative.InitDevices(out devices);
                    if (status != U2FNative.Status.Ok)
                    {
                        outputStream.OnNext(new Response<ErrorResponseData>(request.Id, new ErrorResponseData(status)));
                        return;
                    }
                    
                    // When no key is plugged in, discovery returns a failure status such as
                    // NoU2FDevice, and that status becomes the error response.
                    status = U2FNative.DiscoverDevices(devices, out var maxIndex);
                    if (status != U2FNative.Status.Ok)
                    {
                        outputStream.OnNext(new Response<ErrorResponseData>(request.Id, new ErrorResponseData(status)));
                        return;
                    }

                    // The first challenge that returns Ok sends the response and ends the loop; a
                    // failing challenge moves on, so status holds the result of the last attempt.
                    foreach (var subChallenge in signRequestData.SignRequests)
                    {
                        status = U2FNative.Authenticate(devices, JsonConvert.SerializeObject(subChallenge), subChallenge.AppId, out var authResponse,
                            U2FNative.CommandFlags.RequestUserPresence);
                        if (status == U2FNative.Status.Ok)
                        {
                            outputStream.OnNext(new Response<SignResponse>(request.Id, JsonConvert.DeserializeObject<SignResponse>(authResponse)));
                            break;
                        }
                    }

                    // Non-Ok here means every challenge failed; an empty SignRequests array leaves
                    // status at Ok from discovery, so nothing is sent at this point.
                    if (status != U2FNative.Status.Ok)
                    {
                        outputStream.OnNext(new Response<ErrorResponseData>(request.Id, new ErrorResponseData(status)));
                    }
                }
                catch (Exception ex)
                {
                    outputStream.OnNext(new Response<ErrorResponseData>(request.Id, new ErrorResponseData(ex.Message)));
                }
                finally
                {
                    //deinitialize
                    if (devices != IntPtr.Zero) U2FNative.DevicesDone(devices);
                    // Runs after DevicesDone, tearing down global state on success, error return
                    // and exception alike.
                    U2FNative.GlobalDone();
                }
            });
        }
    }
}
