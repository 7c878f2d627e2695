using System;
using System.IO;
using System.Reflection;
using System.Threading;
using GameService;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from a fresh engine, fresh game statics and a temporary data folder, with the start's
    /// scene builders registered and the game's requests going to a game-service stand-in of its own.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly GameServiceServer Service = new GameServiceServer();
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Service.Start();
            Example.Program.UseService(Service.ProxyUrl);
            ResetStatics(typeof(PGS).Assembly);
            Host.DataPath = DataPath;
            Host.ScreenWidth = 1280;
            Host.ScreenHeight = 720;
            Host.InternetReachable = true;
            Host.Reset();
            Example.Scenes.RegisterAll();
        }

        public virtual void Dispose()
        {
            Host.Reset();
            Service.Dispose();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }

        /// <summary>Steps frames until the condition holds, giving real time to requests in flight.</summary>
        protected static bool RunUntil(Func<bool> condition, float maxSeconds = 30f)
        {
            for (float t = 0f; t < maxSeconds; t += 1f / 30f)
            {
                if (condition())
                {
                    return true;
                }
                Host.Step();
                Thread.Sleep(1);
            }
            return condition();
        }

        /// <summary>Taps the active object of that name, then lets a frame pass.</summary>
        protected static void Tap(string name)
        {
            GameObject target = GameObject.Find(name);
            if (target == null)
            {
                throw new InvalidOperationException("no active object named " + name);
            }
            Host.Tap(target);
            Host.Step(2);
        }

        // The game's scripts keep their state in statics: put every one back to its first value.
        protected static void ResetStatics(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition)
                {
                    continue;
                }
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                    }
                }
                if (type.TypeInitializer != null)
                {
                    // Reflection's Invoke does not run an initializer that has already run: call it through IL.
                    System.Reflection.Emit.DynamicMethod rerun = new System.Reflection.Emit.DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
                    System.Reflection.Emit.ILGenerator il = rerun.GetILGenerator();
                    il.Emit(System.Reflection.Emit.OpCodes.Call, type.TypeInitializer);
                    il.Emit(System.Reflection.Emit.OpCodes.Ret);
                    rerun.Invoke(null, null);
                }
            }
        }
    }
}
