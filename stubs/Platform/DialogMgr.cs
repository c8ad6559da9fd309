// Stand-in for the maker's dialog-manager client and its message types (Evolution.DialogMgr.Cli,
// Evolution.Platform.DialogMgr, Evolution.Platform.TextMessages): there is no dialog-manager server;
// the client answers with the messages of the dialog kept in the file store as dialogs/<id>.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Evolution.Platform.DialogMgr;
using Evolution.Platform.TextMessages;
using Newtonsoft.Json;
using Stubs.Platform;
using ZALTEVAN.Core.Logging;

namespace Evolution.Platform.DialogMgr
{
    public interface IDialogMgr
    {
        Task<GetMessagesResponse> GetMessages(GetMessagesRequest request);
    }

    public class GetMessagesRequest
    {
        public string DialogId { get; set; }
    }

    public class GetMessagesResponse
    {
        public IEnumerable<MessageDTO> Messages { get; set; }
    }

    /// <summary>
    /// A message of a dialog.
    /// </summary>
    public class MessageToAddDTO
    {
        public string DialogId { get; set; }
        public string User { get; set; }
        public string Content { get; set; }
        public string ContentFormat { get; set; }
        public DateTime CreatedTimeUTC { get; set; }
        public List<TextMessageAttachment> Attachments { get; set; }
    }

    /// <summary>
    /// A stored message of a dialog.
    /// </summary>
    public class MessageDTO : MessageToAddDTO
    {
    }
}

namespace Evolution.Platform.TextMessages
{
    public class TextMessage
    {
        public string Content { get; set; }
        public string ContentFormat { get; set; }
        public DateTime CreatedTimeUTC { get; set; }
        public List<TextMessageAttachment> Attachments { get; set; }
    }

    public class TextMessageAttachment
    {
        public string Content { get; set; }
        public string FileName { get; set; }
        public string Type { get; set; }
    }

    public static class MessagesExt
    {
        public static TextMessage ToTextMessage(this MessageDTO message)
        {
            return new TextMessage
            {
                Content = message.Content,
                ContentFormat = message.ContentFormat,
                CreatedTimeUTC = message.CreatedTimeUTC,
                Attachments = message.Attachments
            };
        }
    }
}

namespace Evolution.DialogMgr.Cli
{
    /// <summary>
    /// The dialog-manager client: reads dialogs/&lt;id&gt;.json (a JSON array of messages) of the store
    /// of the EvolutionDb_ connection string; a dialog without a file has no messages.
    /// </summary>
    public class DialogMgrCli : IDialogMgr
    {
        public DialogMgrCli(DummyLoggerAdapter logger)
        {
        }

        public Task<GetMessagesResponse> GetMessages(GetMessagesRequest request)
        {
            string path = Path.Combine(FileStore.Named("EvolutionDb_"), "dialogs", request.DialogId + ".json");
            List<MessageDTO> messages = File.Exists(path)
                ? JsonConvert.DeserializeObject<List<MessageDTO>>(File.ReadAllText(path)) ?? new List<MessageDTO>()
                : new List<MessageDTO>();
            messages.ForEach(m => m.DialogId = request.DialogId);
            return Task.FromResult(new GetMessagesResponse { Messages = messages });
        }
    }
}
