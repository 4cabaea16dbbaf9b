// Stand-in for a gamepad, a device these machines lack. It runs the real Game1 with a virtual
// game controller attached in this process through SDL, and sets that controller's buttons,
// left stick and triggers from the keyboard before every frame. MonoGame reports it through
// GamePad.GetState as a connected pad, so the game reads it as it reads a real one.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace slime
{
    /// <summary>A virtual SDL game controller whose state this program sets.</summary>
    public static class VirtualPad
    {
        const string SDL = "libSDL2-2.0.so.0";
        const ushort TYPE_GAMECONTROLLER = 1;
        const int BUTTON_COUNT = 15, AXIS_COUNT = 6;
        const int AXIS_LEFTX = 0, AXIS_LEFTY = 1, AXIS_TRIGGERLEFT = 4, AXIS_TRIGGERRIGHT = 5;
        /// <summary>SDL's game controller button numbers for the buttons the game reads.</summary>
        static readonly (Buttons button, int index)[] ButtonIndex =
        {
            (Buttons.A, 0), (Buttons.Start, 6), (Buttons.LeftShoulder, 9), (Buttons.RightShoulder, 10),
        };

        [StructLayout(LayoutKind.Sequential)]
        struct VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
        }

        [DllImport(SDL)] static extern int SDL_JoystickAttachVirtualEx(ref VirtualJoystickDesc desc);
        [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(SDL)] static extern void SDL_JoystickUpdate();

        static IntPtr joystick;

        /// <summary>Attaches the controller once; SDL must be started, as a constructed Game has it.</summary>
        public static void Attach()
        {
            if (joystick != IntPtr.Zero) return;
            VirtualJoystickDesc desc = new VirtualJoystickDesc
            {
                version = 1, type = TYPE_GAMECONTROLLER, naxes = AXIS_COUNT, nbuttons = BUTTON_COUNT,
                button_mask = (1u << BUTTON_COUNT) - 1, axis_mask = (1u << AXIS_COUNT) - 1,
                name = Marshal.StringToHGlobalAnsi("Keyboard pad stand-in"),
            };
            int index = SDL_JoystickAttachVirtualEx(ref desc);
            if (index < 0) throw new InvalidOperationException("SDL could not attach the virtual pad");
            joystick = SDL_JoystickOpen(index);
            Set(0, Vector2.Zero, 0, 0);
        }

        /// <summary>Sets the pad: the buttons held, the left stick (Y up) and the triggers, 0 to 1.</summary>
        public static void Set(Buttons held, Vector2 leftStick, float leftTrigger, float rightTrigger)
        {
            foreach (var (button, index) in ButtonIndex)
                SDL_JoystickSetVirtualButton(joystick, index, (byte)((held & button) != 0 ? 1 : 0));
            SDL_JoystickSetVirtualAxis(joystick, AXIS_LEFTX, Axis(leftStick.X));
            SDL_JoystickSetVirtualAxis(joystick, AXIS_LEFTY, Axis(-leftStick.Y));
            // A trigger axis runs from -32768 (released) to 32767 (fully pulled).
            SDL_JoystickSetVirtualAxis(joystick, AXIS_TRIGGERLEFT, Axis(leftTrigger * 2 - 1));
            SDL_JoystickSetVirtualAxis(joystick, AXIS_TRIGGERRIGHT, Axis(rightTrigger * 2 - 1));
            SDL_JoystickUpdate();
        }

        static short Axis(float value)
        {
            return (short)Math.Clamp(Math.Round(value * 32767.5 - 0.5), short.MinValue, short.MaxValue);
        }

        /// <summary>
        /// The key map: Z is A, Enter is Start, Q and E the left and right shoulders, A and D the
        /// left and right triggers, the arrow keys the left stick.
        /// </summary>
        public static void FromKeyboard(KeyboardState keys)
        {
            Buttons held = 0;
            if (keys.IsKeyDown(Keys.Z)) held |= Buttons.A;
            if (keys.IsKeyDown(Keys.Enter)) held |= Buttons.Start;
            if (keys.IsKeyDown(Keys.Q)) held |= Buttons.LeftShoulder;
            if (keys.IsKeyDown(Keys.E)) held |= Buttons.RightShoulder;
            Vector2 stick = new Vector2((keys.IsKeyDown(Keys.Right) ? 1 : 0) - (keys.IsKeyDown(Keys.Left) ? 1 : 0),
                (keys.IsKeyDown(Keys.Up) ? 1 : 0) - (keys.IsKeyDown(Keys.Down) ? 1 : 0));
            Set(held, stick, keys.IsKeyDown(Keys.A) ? 1 : 0, keys.IsKeyDown(Keys.D) ? 1 : 0);
        }
    }

    /// <summary>The real game, with the virtual pad fed from the keyboard before each frame.</summary>
    public class PadGame : Game1
    {
        public PadGame()
        {
            VirtualPad.Attach();
        }

        protected override void Update(GameTime gameTime)
        {
            VirtualPad.FromKeyboard(Keyboard.GetState());
            base.Update(gameTime);
        }

        static void Main(string[] args)
        {
            using (PadGame game = new PadGame())
            {
                game.Run();
            }
        }
    }
}
