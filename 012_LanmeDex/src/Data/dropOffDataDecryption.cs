/*
 * Decodes a drop-off status byte into named bit fields and decides how the page's two time values
 * are read. Each Status method masks its own bits from the same byte and pairs the number with a
 * label. DropOffTime uses TimerMode and FireReason to choose between two results built from the
 * same two fields. One is a RelativeDropTime of runtimes, the other an AbsoluteDropTime of dates.
 */
using System;
using LanmeDex.Types;

namespace LanmeDex.Data
{
    class  dropOffDataDecryption
    {

        public IDropOffTime DropOffTime(DropOffPageData page){
            // Both builders are lambdas, so only the chosen record gets created. Each passes
            // relativeTime as the first argument and absoluteTime as the second.
            var relativeTime = () => {
                return new RelativeDropTime(TimeSpan.FromSeconds(page.relativeTime), TimeSpan.FromSeconds(page.absoluteTime));
            };
            var absoluteTime = () =>
            {
                return new AbsoluteDropTime(Date.FromSeconds(page.relativeTime), Date.FromSeconds(page.absoluteTime));
            };


                // Status 0x50 has timer mode (0x50>>5)&3 = 2 and fire reason (0x50>>3)&3 = 2, so
                // it returns relative times. Status 0x58 has fire reason 3 and falls through to
                // the absolute result.
                switch (this.TimerMode(page.status).Value)
                {
                    // relative timer mode
                    case 2:
                        switch (this.FireReason(page.status).Value)
                        {
                            // radio command
                            case 0:
                            // relative
                            case 2:
                                return relativeTime();
                        }
                        // Under relative mode, any other fire reason breaks out to the absolute
                        // result, as does every other timer mode.
                        break;
         }


            return absoluteTime();
        }


        public Status RFEnabled(byte status)
        {
            // Tests bit 7, so the returned value is 128 rather than 1 when the bit is set.
            int value = status & 128;
            string name;
            if (value == 128)
            {
                name = "Enabled";
            }
            else
            {
                name = "Disabled";
            }
            return (Status)(value, name);
        }

        public Status FireReason(byte status)
        {
            // Takes bits 3–4, and a value of 0 is named Radio Command.
            var value=(status >> 3) & 3;
            string name;
            switch (value)
            {
                case 1:
                    name = "Absolute";
                    break;
                case 2:
                    name = "Relative";
                    break;
                case 3:
                    name = "Manual Test";
                    break;
                default:
                    name = "Radio Command";
                    break;
            }
            return (Status)(value, name);
        }




        public Status TimerMode(byte status)
        {
            // Takes bits 5–6, and both 0 and 3 are named Off.
            var value = (status >> 5) & 3;
            string name;
            switch (value)
            {
                case 1:
                    name = "Absolute";
                    break;
                case 2:
                    name = "Relative";
                    break;
                default:
                    name = "Off";
                    break;
            }
            return (Status)(value, name);
        }


        public Status FireMethod(byte status)
        {
            // Takes bits 0–1, and a value of 0 is named Firing Finished.
            var value =status & 3;
            string name;
            switch (value)
            {
                case 1:
                    name = "Without Battery";
                    break;
                case 2:
                    name = "With Delayed Battery";
                    break;
                case 3:
                    name = "With Battery";
                    break;
                default:
                    name = "Firing Finished";
                    break;
            }
            return (Status)(value, name);
        }

        public Status FireState(byte status)
        {
            // Takes bit 2 alone, so the value is 0 or 1.
            int value = (status >> 2) & 1;
            string name;
            if (value == 1)
            {
                name = "Fired";
            }
            else {
                name = "Not Fired";
            }

            return (Status)(value, name);
        }
    }
}
