using System;
using System.Net;
using System.Net.Http;
using GameService;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: the host's part. Starts the game-service stand-in and points the HTTP proxy setting at it,
    /// registers the scene builders, loads the first scene (or the one named) and runs the frame loop,
    /// reading the phone's touch screen and sensors as typed commands.
    /// </summary>
    public static class Program
    {
        /// <summary>The game-service stand-in the start runs.</summary>
        public static GameServiceServer Service;

        public static int Main(string[] args)
        {
            using (GameServiceServer service = GameServiceServer.FromEnvironment())
            {
                Service = service;
                service.Start();
                service.AdSettings = System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources/Config/PreLoadAdsSettings.xml"));
                UseService(service.ProxyUrl);
                Console.WriteLine("[host] game service stand-in at " + service.ProxyUrl);
                Host.DataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");
                string[] screen = (Environment.GetEnvironmentVariable("GAME_SCREEN") ?? "1280x720").Split('x');
                Host.ScreenWidth = int.Parse(screen[0]);
                Host.ScreenHeight = int.Parse(screen[1]);
                Host.Reset();
                Scenes.RegisterAll();
                Application.LoadLevel(args.Length > 0 ? args[0] : Scenes.First);
                Commands.Wait(3f);
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (!Commands.Run(line))
                    {
                        break;
                    }
                }
            }
            return 0;
        }

        /// <summary>The HTTP proxy setting: the game's requests go to the service stand-in.</summary>
        public static void UseService(string proxyUrl)
        {
            WebProxy proxy = new WebProxy(proxyUrl);
            WebRequest.DefaultWebProxy = proxy;
            HttpClient.DefaultProxy = proxy;
            Environment.SetEnvironmentVariable("http_proxy", proxyUrl);
        }
    }
}
