/*
 * Maps each EnuSynovioCommand value to a SynovioTagCommand ready to send to a Synovio tag. One
 * shared factory is reached through getInstance. getCommand builds a new command on every call and
 * picks its text and endpoint, and getSynovioCommand gathers all eight into a list. LED and buzzer
 * commands use endpoint 20, digital output commands use 130, and only the on commands accept an
 * argument.
 */
using ZalriTix.TorbeRa.Common.Model;
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Synovio.Commands
{
    public class SynovioCommandFactory
    {
        public static readonly string COMMAND_LED_ON = "LED_ON";
        public static readonly string COMMAND_LED_OFF = "LED_OFF";
        public static readonly string COMMAND_BUZZ_ON = "BUZZ_ON";
        public static readonly string COMMAND_BUZZ_OFF = "BUZZ_OFF";
        public static readonly string COMMAND_LEDBUZZ_ON = "LEDBUZZ_ON";
        public static readonly string COMMAND_LEDBUZZ_OFF = "LEDBUZZ_OFF";
        public static readonly string COMMAND_DIGITAL_ON = "DIGI_ON";
        public static readonly string COMMAND_DIGITAL_OFF = "DIGI_OFF";
        /// <summary>
        /// These endpoint fields are public and writable, so assigning them changes every command
        /// built afterwards. getCommand reads only the two SOURCE values and passes each one as
        /// both source and destination.
        /// </summary>
        public static int EP_COMMAND_EXT_SOURCE = 20;
        public static int EP_COMMAND_EXT_DESTINATION = 20;
        public static int EP_COMMAND_DIGI_SOURCE = 130;
        public static int EP_COMMAND_DIGI_DESTINATION = 130;

        private static SynovioCommandFactory instance = null;

        private SynovioCommandFactory()
        {

        }

        /// <summary>
        /// Creates the factory on the first call and returns that same object on every later call.
        /// </summary>
        public static SynovioCommandFactory getInstance()
        {
            if (instance == null)
            {
                instance = new SynovioCommandFactory();
            }
            return instance;
        }

        /// <summary>
        /// On commands pass true and so may carry an argument; off commands use the two-argument
        /// constructor, which disallows one. For example, digi_output_on yields DIGI_ON with source
        /// and destination 130 and arguments allowed, while led_off yields LED_OFF on 20 with no
        /// argument.
        /// </summary>
        public SynovioTagCommand getCommand(EnuSynovioCommand e)
        {         
            
            if (e.Equals(EnuSynovioCommand.led_on))
            {
                return new SynovioTagCommand(COMMAND_LED_ON, EP_COMMAND_EXT_SOURCE,true);
            }
            else if (e.Equals(EnuSynovioCommand.led_off))
            {
                return new SynovioTagCommand(COMMAND_LED_OFF, EP_COMMAND_EXT_SOURCE);
            }
            else if (e.Equals(EnuSynovioCommand.buzz_on))
            {
                return new SynovioTagCommand(COMMAND_BUZZ_ON, EP_COMMAND_EXT_SOURCE, true);

            }
            else if (e.Equals(EnuSynovioCommand.buzz_off))
            {
                return new SynovioTagCommand(COMMAND_BUZZ_OFF, EP_COMMAND_EXT_SOURCE);
            }
            else if (e.Equals(EnuSynovioCommand.led_buzz_on))
            {
                return new SynovioTagCommand(COMMAND_LEDBUZZ_ON, EP_COMMAND_EXT_SOURCE,true);
            }
            else if (e.Equals(EnuSynovioCommand.led_buzz_off))
            {
                return new SynovioTagCommand(COMMAND_LEDBUZZ_OFF, EP_COMMAND_EXT_SOURCE);
            }
            else if (e.Equals(EnuSynovioCommand.digi_output_on))
            {
                return new SynovioTagCommand(COMMAND_DIGITAL_ON, EP_COMMAND_DIGI_SOURCE,true);
            }
            else if (e.Equals(EnuSynovioCommand.digi_output_off))
            {
                return new SynovioTagCommand(COMMAND_DIGITAL_OFF, EP_COMMAND_DIGI_SOURCE);
            }
            // A value matched by none of the branches gets an empty command with both endpoints
            // left at zero.
            return new SynovioTagCommand();
        }

        /// <summary>
        /// Returns a new list in on/off pairs: LED, buzzer, LED with buzzer, then digital output.
        /// </summary>
        public List<SynovioTagCommand> getSynovioCommand()
        {
            List<SynovioTagCommand> comands = new List<SynovioTagCommand>();

            comands.Add(getCommand(EnuSynovioCommand.led_on));
            comands.Add(getCommand(EnuSynovioCommand.led_off));
            comands.Add(getCommand(EnuSynovioCommand.buzz_on));
            comands.Add(getCommand(EnuSynovioCommand.buzz_off));
            comands.Add(getCommand(EnuSynovioCommand.led_buzz_on));
            comands.Add(getCommand(EnuSynovioCommand.led_buzz_off));
            comands.Add(getCommand(EnuSynovioCommand.digi_output_on));
            comands.Add(getCommand(EnuSynovioCommand.digi_output_off));

            return comands;
        }

    }
}
