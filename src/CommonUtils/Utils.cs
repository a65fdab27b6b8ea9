/*
 * Sends protobuf-encoded player data to the game logic server over HTTP POST and passes the
 * decoded reply to a callback that updates the Player. Each request method serializes its input
 * with ProtoSerialize and builds a query enumerator from QueryGameLogicServer with an endpoint
 * name and a callback. It then steps that enumerator with MoveNext until it is exhausted, so the
 * callback has already run, or the failure has been logged, when the method returns. Each reply is
 * a GameMsg, and on success its Data bytes hold a PlayerPackage that replaces player.playerPkg.
 */
using System.Collections;
using System.IO;
using Mirror;
using UnityEngine;
using UnityEngine.Networking;
using Google.Protobuf;
using GameProtobuf;
using System;

namespace CommonUtils
{
    public class Utils
    {
        /// <summary>
        /// Base address for every request: the URL is this value, a slash and the endpoint name, so
        /// the query "load-game" posts to GameLogicServer + "/load-game".
        /// </summary>
        public static string GameLogicServer = "https://server.gamelogic.example";

        /// <summary>
        /// Returns the protobuf wire bytes of the message. Null input, or any exception while
        /// serializing, gives null instead. A T that is not an IMessage makes the cast yield null,
        /// so it also ends in the catch and returns null.
        /// </summary>
        public static byte[] ProtoSerialize<T>(T inProto) where T: class
        {
            if (inProto == null) return null;
            try
            {
                return (inProto as IMessage).ToByteArray();
            }
            catch
            {
                Debug.Log("Error in Serializing");
                return null;
            }
        }
        /// <summary>
        /// Scans the process command line for an exact match of name and returns the argument after
        /// it, so args {"game", "-port", "7777"} with name "-port" give "7777". The first match
        /// wins, and a match in the last position gives null just like no match.
        /// </summary>
        public static string GetArg(string name)
        {
            var args = System.Environment.GetCommandLineArgs();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == name && args.Length > i + 1)
                {
                    return args[i + 1];
                }
            }

            return null; // not found
        }

        /// <summary>
        /// Builds a fresh T and merges the bytes into it, so fields absent from the input keep
        /// their proto3 defaults and empty input yields an empty message rather than null. Null
        /// input or malformed bytes give default(T), which is null for the generated message
        /// classes, so callers must check before use.
        /// </summary>
        public static T ProtoDeserialize<T>(byte[] inData) where T: IMessage, new() {
            if (inData == null) return default(T);
            try
            {
                using (MemoryStream stream = new MemoryStream(inData))
                {
                    T outData = new T();
                    outData.MergeFrom(stream);
                    return outData;
                }
            }
            catch
            {
                Debug.Log("Error in Deserializing");
                return default(T);
            }
        }

        /// <summary>
        /// Posts inData to the endpoint and yields null on each step until the request finishes. On
        /// success it decodes the body as a GameMsg and passes it, together with player, to
        /// callback. A body that fails to decode reaches the callback as null, which every callback
        /// here checks for. A connection or HTTP error status logs the response code and never
        /// calls the callback.
        /// </summary>
        public static IEnumerator QueryGameLogicServer(Player player, string query, byte[] inData, Action<Player, GameMsg> callback=null)
        {
            string url = $"{GameLogicServer}/{query}";
            Debug.Log(url);
            // The using block disposes the request and its handlers when the enumerator runs to
            // its end or is disposed.
            using (var request = new UnityWebRequest(url, "POST"))
            {
                request.uploadHandler = new UploadHandlerRaw(inData);
                request.certificateHandler = new AcceptAllCertificatesSignedWithASpecificPublicKey();
                request.SetRequestHeader("Content-Type", "application/json");

                // response
                DownloadHandlerBuffer responseData = new DownloadHandlerBuffer();
                request.downloadHandler = responseData;

                UnityWebRequestAsyncOperation asyncreq = request.SendWebRequest();
                // Each MoveNext from the caller performs one poll, and the loop ends only once
                // Unity marks the operation done.
                while (!asyncreq.isDone)
                {
                    yield return null;
                }

                if (request.result == UnityWebRequest.Result.Success)
                {
                    GameMsg response = ProtoDeserialize<GameMsg>(request.downloadHandler.data);
                    callback?.Invoke(player, response);
                }
                else
                {
                    Debug.Log("SENT FAIL");
                    Debug.Log(request.responseCode);
                }
            }
        }

        /// <summary>
        /// Asks the server whether the player described by playerData exists. Because the loop
        /// drains the query enumerator, CheckPlayerCallback delivers the answer before this method
        /// returns.
        /// </summary>
        public void CheckPlayer(Player player, PlayerData playerData)
        {
            Debug.Log("CheckPlayer");
            byte[] data = ProtoSerialize(playerData);
            IEnumerator query = QueryGameLogicServer(player, "check-player", data, CheckPlayerCallback);
            while (query.MoveNext())
            {
            }
        }

        /// <summary>
        /// NetworkplayerExists is reset to false first, so a null reply or any status other than
        /// Exists reports false. Only GameStatus.Exists sets it true, and CheckReceive receives the
        /// same flag on both paths.
        /// </summary>
        void CheckPlayerCallback(Player player, GameMsg gameMsg)
        {
            Debug.Log(gameMsg?.Type);
            Debug.Log(gameMsg?.Status);
            player.NetworkplayerExists = false;
            if (gameMsg != null && gameMsg.Status == GameStatus.Exists)
            {
                player.NetworkplayerExists = true;
                player.CheckReceive(true);
                return;
            }
            player.CheckReceive(false);
        }

        /// <summary>
        /// Requests a new player from the server; on success NewGameCallback stores the returned
        /// package and starts the game.
        /// </summary>
        public static void NewGame(Player player, PlayerData playerData)
        {
            Debug.Log("NewGame");
            byte[] data = ProtoSerialize(playerData);
            IEnumerator query = QueryGameLogicServer(player, "new-player", data, NewGameCallback);
            while (query.MoveNext())
            {
            }
        }
        /// <summary>
        /// Acts only on a Success reply: it decodes the Data bytes as a PlayerPackage, replaces
        /// player.playerPkg with it and then calls OnServerInitNewGame. Any other status, or a null
        /// reply, leaves the player untouched and calls nothing.
        /// </summary>
        public static void NewGameCallback(Player player, GameMsg gameMsg)
        {
            Debug.Log(gameMsg?.Type);
            Debug.Log(gameMsg?.Status);
            if (gameMsg != null && gameMsg.Status == GameStatus.Success)
            {
                PlayerPackage playerPkg = ProtoDeserialize<PlayerPackage>(gameMsg.Data.ToByteArray());
                player.playerPkg = playerPkg;
                Debug.Log(player.playerPkg.PlayerData.Name);
                player.OnServerInitNewGame();
            }
        }

        /// <summary>
        /// Uses the same flow as NewGame but against the load-game endpoint.
        /// </summary>
        public static void LoadGame(Player player, PlayerData playerData)
        {
            Debug.Log("LoadGame");
            byte[] data = ProtoSerialize(playerData);
            IEnumerator query = QueryGameLogicServer(player, "load-game", data, LoadGameCallback);
            while (query.MoveNext())
            {
            }
        }

        /// <summary>
        /// Works like NewGameCallback but finishes with OnServerInitLoadGame; replies that are not
        /// Success are ignored without notifying the player.
        /// </summary>
        public static void LoadGameCallback(Player player, GameMsg gameMsg)
        {
            if (gameMsg != null && gameMsg.Status == GameStatus.Success)
            {
                PlayerPackage playerPkg = ProtoDeserialize<PlayerPackage>(gameMsg.Data.ToByteArray());
                player.playerPkg = playerPkg;
                Debug.Log("LOADING " + player.playerPkg.PlayerData.Name);
                player.OnServerInitLoadGame();
            }
        }

        /// <summary>
        /// Sends the whole current package to save-game, wrapped as the Data of a GameMsg marked
        /// Success and Package. With no package loaded it returns without contacting the server and
        /// without calling OnClientSaveGame.
        /// </summary>
        public static void SaveGame(Player player)
        {
            Debug.Log("SaveGame");
            if(player.playerPkg == null)
            {
                return;
            }
            // The package is serialized once to fill the Data field, and the wrapping message is
            // then serialized again to form the request body.
            byte[] copyPkg = ProtoSerialize(player.playerPkg);
            GameMsg gameMsg = new GameMsg()
            {
                Status = GameStatus.Success,
                Type = GameMsg.Types.GameType.Package,
                Data = Google.Protobuf.ByteString.CopyFrom(copyPkg)
            };
            byte[] data = ProtoSerialize(gameMsg);
            IEnumerator query = QueryGameLogicServer(player, "save-game", data, SaveGameCallback);
            while (query.MoveNext())
            {
            }
        }


        /// <summary>
        /// Reports true to OnClientSaveGame only for a Success reply, after replacing playerPkg
        /// with the package the server sent back. A null reply or any other status reports false. A
        /// transport failure never reaches this method, so in that case OnClientSaveGame is not
        /// called at all.
        /// </summary>
        public static void SaveGameCallback(Player player, GameMsg gameMsg)
        {
            if(gameMsg != null && gameMsg.Status == GameStatus.Success)
            {
                Debug.Log(gameMsg.Type);
                Debug.Log(gameMsg.Status);
                PlayerPackage playerPkg = ProtoDeserialize<PlayerPackage>(gameMsg.Data.ToByteArray());
                player.playerPkg = playerPkg;
                Debug.Log(player.playerPkg.PlayerData.Name);
                player.OnClientSaveGame(true);
            }
            else
            {
                player.OnClientSaveGame(false);
            }
        }        

        /// <summary>
        /// Sends the current package to check-collections in the same envelope that SaveGame uses,
        /// and does nothing when no package is loaded.
        /// </summary>
        public void CheckCollections(Player player)
        {
            Debug.Log("CheckCollections");
            if(player.playerPkg == null)
            {
                return;
            }
            byte[] copyPkg = ProtoSerialize(player.playerPkg);
            GameMsg gameMsg = new GameMsg()
            {
                Status = GameStatus.Success,
                Type = GameMsg.Types.GameType.Package,
                Data = Google.Protobuf.ByteString.CopyFrom(copyPkg)
            };
            byte[] data = ProtoSerialize(gameMsg);
            IEnumerator query = QueryGameLogicServer(player, "check-collections", data, CheckCollectionsCallback);
            while (query.MoveNext())
            {
            }
        }


        /// <summary>
        /// On success it replaces playerPkg with the server's package and hands
        /// CheckCollectionsReceive the protobuf bytes of its Collections message, not the object
        /// itself. If the package carries no Collections, the receiver gets null bytes. Replies
        /// that are not Success are ignored.
        /// </summary>
        void CheckCollectionsCallback(Player player, GameMsg gameMsg)
        {
            if (gameMsg != null && gameMsg.Status == GameStatus.Success)
            {
                Debug.Log(gameMsg.Type);
                Debug.Log(gameMsg.Status);
                PlayerPackage playerPkg = ProtoDeserialize<PlayerPackage>(gameMsg.Data.ToByteArray());
                player.playerPkg = playerPkg;
                Debug.Log(player.playerPkg.PlayerData.Name);
                byte[] collections = ProtoSerialize(player.playerPkg.Collections);

                player.CheckCollectionsReceive(collections);
            }
        }

    }
}
