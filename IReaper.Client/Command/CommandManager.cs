/*
 * Builds one command object per family, a single time, by scanning this assembly for concrete
 * CommandBase subclasses, and hands it out by family to callers such as the file-type menu.
 */
using System;
using System.Collections.Generic;

namespace IReaper.Command
{
    /// <summary>
    /// Holds one instance of every command of the program, found among its classes, by family.
    /// </summary>
    public class CommandManager
    {
        private static readonly Dictionary<CommandFamily, CommandBase> commands = new Dictionary<CommandFamily, CommandBase>();

        static CommandManager()
        {
            foreach (Type type in typeof(CommandBase).Assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(CommandBase)) && !type.IsAbstract)
                {
                    // Passing true lets a non-public parameterless constructor be used; if two
                    // classes report the same family, the one found later replaces the earlier.
                    CommandBase command = (CommandBase)Activator.CreateInstance(type, true);
                    commands[command.Family] = command;
                }
            }
        }

        public static CommandBase GetCommand(CommandFamily family)
        {
            CommandBase command;
            // A family that no class reports leaves command null, so the caller gets null rather
            // than an exception.
            commands.TryGetValue(family, out command);
            return command;
        }
    }
}
