using System;
using System.Net;

namespace GrepolisBotRepair
{
    public class GalvidorRequestManager
    {
        private string baseServer = "http://botserver.example/newgenerationbot/";
        private string apiFile = "api.php";

        private string response;

        private bool unableToConnect;
        private bool requestStarted;
        private bool requestFinished;

        public GalvidorRequestManager()
        {
            this.resetResponse();
        }
        public bool checkIfUnableToConnect()
        {
            return this.unableToConnect;
        }

        /// <summary>
        /// Restores the "none" sentinel and clears the failure flag; the started and finished flags
        /// keep their values.
        /// </summary>
        public void resetResponse()
        {
            this.unableToConnect = false;
            this.response = "none";
        }

        /// <summary>
        /// Ritorna una stringa che rappresenta un oggetto json ricevuto dal server
        /// come risposta dopo aver inviato un messaggio.
        /// -Come richiedere: Aspettare un attimo e fare sempre la richiesta da
        /// metodi diversi (secondo la tipologia)
        /// -Come ricevere la risposta: aspettare un tot di millisecondi e controllare
        /// se la stringa non è ancora vuota
        /// </summary>
        public string getResponse()
        {
            // Returns "none" until a reply is stored, and after a failed request it still holds
            // the sentinel or the previous reply.
            return this.response;
        }

        //Invia la request json al server che restituirà qualcosa

        public void httpPostRequest(string jsonSend)
        {
            this.requestStarted = true;
            this.webRequest("POST", jsonSend);
        }


        public void webRequest(string method, string jsonSend)
        {
            string Url = this.baseServer + this.apiFile;

            WebRequest request = WebRequest.Create(Url);
            request.ContentType = "application/json";
            request.Method = "POST";

            // Any exception while sending the request or getting or reading the reply only sets
            // unableToConnect, leaving the stored response and requestFinished unchanged.
            try
            {
                using (var streamWriter = new System.IO.StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(jsonSend);
                    streamWriter.Flush();
                    streamWriter.Close();
                }

                using (var streamReader = new System.IO.StreamReader(request.GetResponse().GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();
                    this.response = result;
                    this.requestFinished = true;
                }
            }
            catch (Exception)
            {
                this.unableToConnect = true;
            }
        }
    }
}
