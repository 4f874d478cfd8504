/*
 * Translates controller, keyboard and mouse inputs into icon asset names through fixed static
 * lookup tables. A joystick GUID string resolves to a joystick enum value through
 * GetJoystickFromGuid. That value plus an element identifier then selects an asset name from
 * dictJoystickElementIdentifiers, and callers holding an integer element id first convert it with
 * the integer-keyed map. Keyboard and mouse follow a parallel route: a four-character code maps to
 * a key enum, which GetAssetNameFromKeyboardOrMouseButtonIdentifier turns into a name. All five
 * tables are built once during static initialization and shared; every method only reads them, so
 * no call order is needed.
 */
using UnityEngine;
using Rewired;
using System.Collections.Generic;
using System;
using System.Linq;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Being static, the class has no instances and no per-caller state; every table below is
    /// filled by a field initializer when the type is first touched. If any initializer throws, for
    /// example because a duplicate key was added to one of the collection initializers
    /// (Dictionary.Add rejects duplicates with ArgumentException), the runtime raises
    /// TypeInitializationException. Every later access to any member of this class then fails the
    /// same way, not just the broken table. An edit to any table therefore needs a check that each
    /// key appears at most once.
    /// </summary>
    public static class ControllerMapperLookupTable
    {
        /// <summary>
        /// Maps each recognised joystick type to the GUID strings that identify it; a list is used
        /// so one type can answer to several GUIDs, as DualShock_3_Controller does with two.
        /// Matching in GetJoystickFromGuid uses List.Contains, which compares strings ordinally and
        /// case-sensitively, so a stored entry must match the caller's string character for
        /// character, including case and hyphens. The table has seven keys;
        /// Super_Famicom_30_Pro_Plus_Bluetooth has none, so GetJoystickFromGuid cannot produce it.
        /// readonly only fixes the field reference; the dictionary and its lists can still be
        /// changed at run time.
        /// </summary>
        public static readonly Dictionary<ControllerMapperTypesAndJoysticksEnum, List<string>> dictJoystickGUID = new Dictionary<ControllerMapperTypesAndJoysticksEnum, List<string>>()
        {
            { ControllerMapperTypesAndJoysticksEnum.Xbox_360_Controller,            new List<string>(){ "00000000-0000-0000-0000-000000000000" } },
            { ControllerMapperTypesAndJoysticksEnum.Xbox_One_Controller_USB,        new List<string>(){ "d74a350e-fe8b-4e9e-bbcd-efff16d34115" } },
            { ControllerMapperTypesAndJoysticksEnum.Xbox_One_Controller_Bluetooth,  new List<string>(){ "19002688-7406-4f4a-8340-8d25335406c8" } },
            { ControllerMapperTypesAndJoysticksEnum.DualShock_3_Controller,         new List<string>(){ "c3ad3cad-c7cf-4ca8-8c2e-e3df8d9960bb", "71dfe6c8-9e81-428f-a58e-c7e664b7fbed" } },
            { ControllerMapperTypesAndJoysticksEnum.DualShock_4_Controller_USB,     new List<string>(){ "cd9718bf-a87a-44bc-8716-60a0def28a9f" } },
            { ControllerMapperTypesAndJoysticksEnum.Super_Famicom_30_Pro_Bluetooth, new List<string>(){ "6d33fb97-9b0b-4100-a015-668acb50eeeb" } },
            { ControllerMapperTypesAndJoysticksEnum.Switch_Pro_Controller,          new List<string>(){ "7bf3154b-9db8-4d52-950f-cd0eed8a5819" } },
        };

        /// <summary>
        /// Per joystick type, a list of (element identifier, asset name) pairs rather than a nested
        /// dictionary, so lookups scan linearly and the first pair with a matching Item1 wins.
        /// Duplicate identifiers inside one list raise no error; a later one is silently shadowed.
        /// Each list here holds the same 24 identifiers in the same order: stick entries, d-pad
        /// entries, four action buttons, shoulders, triggers and center1/center2. A stick, its x
        /// and y axes and its click all share one asset; for Switch_Pro_Controller, left_stick_x
        /// and left_stick_button both give "Switch_Left_Stick". The identifiers
        /// action_bottom_row_3, action_top_row_3 and center3 appear in no list.
        /// </summary>
        public static readonly Dictionary<ControllerMapperTypesAndJoysticksEnum, List<Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>>> dictJoystickElementIdentifiers 
            = new Dictionary<ControllerMapperTypesAndJoysticksEnum, List<Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>>>()
            {
                {
                    //Xbox_360_Controller
                    ControllerMapperTypesAndJoysticksEnum.Xbox_360_Controller, 
                    new List<Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>>()
                    {
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick, "360_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_x, "360_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_y, "360_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_button, "360_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick, "360_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_x, "360_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_y, "360_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_button, "360_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad, "XboxOne_Dpad"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_active, "XboxOne_Dpad_Active"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_up, "XboxOne_Dpad_Up"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_right, "XboxOne_Dpad_Right"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_down, "XboxOne_Dpad_Down"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_left, "XboxOne_Dpad_Left"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_1, "circle-check"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_2, "circle-x"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_1, ""),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_2, ""),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_shoulder, "SF30Pro_L"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_shoulder, "SF30Pro_R"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_trigger, ""),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_trigger, ""),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center1, ""),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center2, "")
                    }
                },
                {
                    //Xbox_One_Controller_USB
                    ControllerMapperTypesAndJoysticksEnum.Xbox_One_Controller_USB, 
                    new List<Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>>()
                    {
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick, "360_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_x, "360_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_y, "360_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_button, "360_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick, "360_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_x, "360_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_y, "360_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_button, "360_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad, "360_Dpad"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_active, "360_Dpad_Active"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_up, "360_Dpad_Up"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_right, "360_Dpad_Right"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_down, "360_Dpad_Down"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_left, "360_Dpad_Left"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_1, "360_A"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_2, "360_B"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_1, "360_X"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_2, "360_Y"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_shoulder, "360_LB"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_shoulder, "360_RB"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_trigger, "360_LT"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_trigger, "360_RT"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center1, "360_Back"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center2, "360_Start")
                    }
                },
                {
                    //Xbox_One_Controller_Bluetooth
                    ControllerMapperTypesAndJoysticksEnum.Xbox_One_Controller_Bluetooth, 
                    new List<Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>>()
                    {
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick, "XboxOne_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_x, "XboxOne_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_y, "XboxOne_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_button, "XboxOne_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick, "XboxOne_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_x, "XboxOne_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_y, "XboxOne_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_button, "XboxOne_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad, "XboxOne_Dpad"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_active, "XboxOne_Dpad_Active"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_up, "XboxOne_Dpad_Up"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_right, "XboxOne_Dpad_Right"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_down, "XboxOne_Dpad_Down"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_left, "XboxOne_Dpad_Left"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_1, "XboxOne_A"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_2, "XboxOne_B"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_1, "XboxOne_X"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_2, "XboxOne_Y"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_shoulder, "XboxOne_LB"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_shoulder, "XboxOne_RB"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_trigger, "XboxOne_LT"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_trigger, "XboxOne_RT"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center1, "XboxOne_Windows"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center2, "XboxOne_Menu")
                    }
                },
                {
                    //DualShock_3_Controller
                    ControllerMapperTypesAndJoysticksEnum.DualShock_3_Controller, 
                    new List<Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>>()
                    {
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick, "PS3_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_x, "PS3_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_y, "PS3_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_button, "PS3_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick, "PS3_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_x, "PS3_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_y, "PS3_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_button, "PS3_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad, "PS3_Dpad"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_active, "PS3_Dpad_Active"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_up, "PS3_Dpad_Up"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_right, "PS3_Dpad_Right"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_down, "PS3_Dpad_Down"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_left, "PS3_Dpad_Left"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_1, "PS3_Cross"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_2, "PS3_Circle"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_1, "PS3_Square"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_2, "PS3_Triangle"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_shoulder, "PS3_L1"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_shoulder, "PS3_R1"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_trigger, "PS3_L2"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_trigger, "PS3_R2"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center1, "PS3_Select"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center2, "PS3_Start")
                    }
                },
                {
                    //DualShock_4_Controller_USB
                    ControllerMapperTypesAndJoysticksEnum.DualShock_4_Controller_USB, 
                    new List<Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>>()
                    {
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick, "PS4_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_x, "PS4_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_y, "PS4_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_button, "PS4_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick, "PS4_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_x, "PS4_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_y, "PS4_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_button, "PS4_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad, "PS4_Dpad"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_active, "PS4_Dpad_Active"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_up, "PS4_Dpad_Up"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_right, "PS4_Dpad_Right"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_down, "PS4_Dpad_Down"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_left, "PS4_Dpad_Left"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_1, "PS4_Cross"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_2, "PS4_Circle"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_1, "PS4_Square"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_2, "PS4_Triangle"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_shoulder, "PS4_L1"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_shoulder, "PS4_R1"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_trigger, "PS4_L2"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_trigger, "PS4_R2"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center1, "PS4_Share"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center2, "PS4_Options")
                    }
                },
                {
                    //Super_Famicom_30_Pro_Bluetooth
                    ControllerMapperTypesAndJoysticksEnum.Super_Famicom_30_Pro_Bluetooth, 
                    new List<Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>>()
                    {
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick, "SF30Pro_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_x, "SF30Pro_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_y, "SF30Pro_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_button, "SF30Pro_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick, "SF30Pro_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_x, "SF30Pro_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_y, "SF30Pro_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_button, "SF30Pro_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad, "SF30Pro_Dpad"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_active, "SF30Pro_Dpad_Active"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_up, "SF30Pro_Dpad_Up"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_right, "SF30Pro_Dpad_Right"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_down, "SF30Pro_Dpad_Down"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_left, "SF30Pro_Dpad_Left"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_1, "SF30Pro_B"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_2, "SF30Pro_A"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_1, "SF30Pro_Y"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_2, "SF30Pro_X"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_shoulder, "SF30Pro_L"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_shoulder, "SF30Pro_R"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_trigger, "SF30Pro_L2"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_trigger, "SF30Pro_R2"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center1, "SF30Pro_Select"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center2, "SF30Pro_Start")
                    }
                },
                {
                    //Super_Famicom_30_Pro_Plus_Bluetooth
                    ControllerMapperTypesAndJoysticksEnum.Super_Famicom_30_Pro_Plus_Bluetooth, 
                    new List<Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>>()
                    {
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick, "SF30ProPlus_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_x, "SF30ProPlus_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_y, "SF30ProPlus_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_button, "SF30ProPlus_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick, "SF30ProPlus_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_x, "SF30ProPlus_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_y, "SF30ProPlus_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_button, "SF30ProPlus_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad, "SF30ProPlus_Dpad"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_active, "SF30ProPlus_Dpad_Active"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_up, "SF30ProPlus_Dpad_Up"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_right, "SF30ProPlus_Dpad_Right"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_down, "SF30ProPlus_Dpad_Down"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_left, "SF30ProPlus_Dpad_Left"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_1, "SF30ProPlus_B"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_2, "SF30ProPlus_A"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_1, "SF30ProPlus_Y"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_2, "SF30ProPlus_X"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_shoulder, "SF30ProPlus_L"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_shoulder, "SF30ProPlus_R"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_trigger, "SF30ProPlus_L2"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_trigger, "SF30ProPlus_R2"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center1, "SF30ProPlus_Select"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center2, "SF30ProPlus_Start")
                    }
                },
                {
                    //Switch Pro Controller
                    ControllerMapperTypesAndJoysticksEnum.Switch_Pro_Controller, 
                    new List<Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>>()
                    {
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick, "Switch_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_x, "Switch_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_y, "Switch_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_stick_button, "Switch_Left_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick, "Switch_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_x, "Switch_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_y, "Switch_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_stick_button, "Switch_Right_Stick"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad, "Switch_Dpad"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_active, "Switch_Dpad_Active"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_up, "Switch_Dpad_Up"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_right, "Switch_Dpad_Right"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_down, "Switch_Dpad_Down"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.dpad_left, "Switch_Dpad_Left"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_1, "Switch_B"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_2, "Switch_A"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_1, "Switch_Y"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_2, "Switch_X"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_shoulder, "Switch_LB"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_shoulder, "Switch_RB"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.left_trigger, "Switch_LT"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.right_trigger, "Switch_RT"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center1, "Switch_Minus"),
                                                                                                    new Tuple<ControllerMapperJoystickElementsIdentifiersEnum, string>(ControllerMapperJoystickElementsIdentifiersEnum.center2, "Switch_Plus")
                    }
                }
            };

        /// <summary>
        /// Converts an integer element id into the joystick-independent element identifier used as
        /// Item1 in dictJoystickElementIdentifiers. The 23 entries cover every id from 0 to 22
        /// exactly once; their source order is not numeric, which does not affect lookup. Per the
        /// inline labels, ids 0 to 3 are stick axes and the rest buttons. For example, id 20 gives
        /// dpad_right, which for DualShock_3_Controller then resolves to "PS3_Dpad_Right". Id 9
        /// gives action_top_row_3, which no joystick list contains, so the second step returns
        /// string.Empty. An id such as 23 is absent: the indexer throws KeyNotFoundException, while
        /// TryGetValue returns false.
        /// </summary>
        public static readonly Dictionary<int, ControllerMapperJoystickElementsIdentifiersEnum> dictMapGamepadTemplateElementIdWithJoystickElementsIdentifiers
            = new Dictionary<int, ControllerMapperJoystickElementsIdentifiersEnum>()
                { 
                    { 0, ControllerMapperJoystickElementsIdentifiersEnum.left_stick_x },                    //Axis
                    { 1, ControllerMapperJoystickElementsIdentifiersEnum.left_stick_y },                    //Axis
                    { 17, ControllerMapperJoystickElementsIdentifiersEnum.left_stick_button },              //Button

                    { 2, ControllerMapperJoystickElementsIdentifiersEnum.right_stick_x },                   //Axis
                    { 3, ControllerMapperJoystickElementsIdentifiersEnum.right_stick_y },                   //Axis
                    { 18, ControllerMapperJoystickElementsIdentifiersEnum.right_stick_button },             //Button

                    { 4, ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_1 },             //Button
                    { 5, ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_2 },             //Button
                    { 6, ControllerMapperJoystickElementsIdentifiersEnum.action_bottom_row_3 },             //Button
                    { 7, ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_1 },                //Button
                    { 8, ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_2 },                //Button
                    { 9, ControllerMapperJoystickElementsIdentifiersEnum.action_top_row_3 },                //Button

                    { 14, ControllerMapperJoystickElementsIdentifiersEnum.center1 },                        //Button
                    { 15, ControllerMapperJoystickElementsIdentifiersEnum.center2 },                        //Button
                    { 16, ControllerMapperJoystickElementsIdentifiersEnum.center3 },                        //Button

                    { 19, ControllerMapperJoystickElementsIdentifiersEnum.dpad_up },                        //Button
                    { 20, ControllerMapperJoystickElementsIdentifiersEnum.dpad_right },                     //Button
                    { 21, ControllerMapperJoystickElementsIdentifiersEnum.dpad_down },                      //Button
                    { 22, ControllerMapperJoystickElementsIdentifiersEnum.dpad_left },                      //Button

                    { 10, ControllerMapperJoystickElementsIdentifiersEnum.left_shoulder },                  //Button
                    { 11, ControllerMapperJoystickElementsIdentifiersEnum.left_trigger },                   //Button

                    { 12, ControllerMapperJoystickElementsIdentifiersEnum.right_shoulder },                 //Button
                    { 13, ControllerMapperJoystickElementsIdentifiersEnum.right_trigger },                  //Button
                };

        /// <summary>
        /// Maps each keyboard or mouse element to its icon asset name; read only by
        /// GetAssetNameFromKeyboardOrMouseButtonIdentifier. It has 64 entries: 16 mouse elements, 8
        /// control keys, 4 arrows, 10 digits and 26 letters. Every enum value that
        /// dictMapRewiredIdentifiersWithKeyboardOrMouseElementCustom can produce is a key here, so
        /// a code that resolves in that table always finds an entry here as well. MOUSE_MOVE,
        /// MOUSE_WHEEL_UP, MOUSE_WHEEL_DOWN, MOUSE_WHEEL_LEFT and MOUSE_WHEEL_RIGHT are also keyed
        /// here but are reachable only when a caller passes those enum values directly. A new enum
        /// value needs a row here, or the lookup falls back to string.Empty.
        /// </summary>
        public static readonly Dictionary<ControllerMapperKeyboardOrMouseElementsIdentifiersEnum, string> dictKeyboardOrMouseElementIdentifiers
            = new Dictionary<ControllerMapperKeyboardOrMouseElementsIdentifiersEnum, string>()
                { 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_MOVE,                                     "Keyboard_White_Mouse_Move" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_MOVE_HORIZONTAL,                          "Keyboard_White_Mouse_Move_Horizontal" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_MOVE_VERTICAL,                            "Keyboard_White_Mouse_Move_Vertical" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_LEFT_BUTTON,                              "Keyboard_White_Mouse_Left" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_RIGHT_BUTTON,                             "Keyboard_White_Mouse_Right" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_MIDDLE_BUTTON,                            "Keyboard_White_Mouse_Middle" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_WHEEL,                                    "Keyboard_White_Mouse_Wheel" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_WHEEL_UP,                                 "Keyboard_White_Mouse_Wheel_Up" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_WHEEL_DOWN,                               "Keyboard_White_Mouse_Wheel_Down" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_WHEEL_HORIZONTAL,                         "Keyboard_White_Mouse_Wheel_Horizontal" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_WHEEL_LEFT,                               "Keyboard_White_Mouse_Wheel_Left" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_WHEEL_RIGHT,                              "Keyboard_White_Mouse_Wheel_Right" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_BTN_4,                               "" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_BTN_5,                               "" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_BTN_6,                               "" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_BTN_7,                               "" }, 

                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.ESCAPE,                                    "Keyboard_White_Esc" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.ENTER,                                     "Keyboard_White_Enter_Alt" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.BACKSPACE,                                 "Keyboard_White_Backspace_Alt" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MAJ,                                       "Keyboard_White_Shift" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.CTRL,                                      "Keyboard_White_Ctrl" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.ALT,                                       "Keyboard_White_Alt" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.SPACE,                                     "Keyboard_White_Space" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.TAB,                                       "Keyboard_White_Tab" }, 

                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.LEFT_ARROW,                                "Keyboard_White_Arrow_Left" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.RIGHT_ARROW,                               "Keyboard_White_Arrow_Right" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.UP_ARROW,                                  "Keyboard_White_Arrow_Up" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.DOWN_ARROW,                                "Keyboard_White_Arrow_Down" }, 

                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_1,                                     "Keyboard_White_1" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_2,                                     "Keyboard_White_2" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_3,                                     "Keyboard_White_3" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_4,                                     "Keyboard_White_4" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_5,                                     "Keyboard_White_5" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_6,                                     "Keyboard_White_6" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_7,                                     "Keyboard_White_7" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_8,                                     "Keyboard_White_8" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_9,                                     "Keyboard_White_9" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_0,                                     "Keyboard_White_0" }, 

                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_A,                                     "Keyboard_White_A" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_B,                                     "Keyboard_White_B" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_C,                                     "Keyboard_White_C" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_D,                                     "Keyboard_White_D" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_E,                                     "Keyboard_White_E" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_F,                                     "Keyboard_White_F" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_G,                                     "Keyboard_White_G" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_H,                                     "Keyboard_White_H" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_I,                                     "Keyboard_White_I" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_J,                                     "Keyboard_White_J" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_K,                                     "Keyboard_White_K" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_L,                                     "Keyboard_White_L" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_M,                                     "Keyboard_White_M" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_N,                                     "Keyboard_White_N" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_O,                                     "Keyboard_White_O" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_P,                                     "Keyboard_White_P" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_Q,                                     "Keyboard_White_Q" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_R,                                     "Keyboard_White_R" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_S,                                     "Keyboard_White_S" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_T,                                     "Keyboard_White_T" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_U,                                     "Keyboard_White_U" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_V,                                     "Keyboard_White_V" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_W,                                     "Keyboard_White_W" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_X,                                     "Keyboard_White_X" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_Y,                                     "Keyboard_White_Y" }, 
                    { ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_Z,                                     "Keyboard_White_Z" }, 
                };

        /// <summary>
        /// Resolves a four-character string code, prefixed M for mouse elements and K for keyboard
        /// keys, into the element enum whose asset name comes from
        /// dictKeyboardOrMouseElementIdentifiers. Keys compare ordinally and case-sensitively, so
        /// "k001" does not match "K001". Example: "K001" gives KEY_A, and the asset lookup then
        /// gives "Keyboard_White_A"; "K092" gives LEFT_ARROW and then "Keyboard_White_Arrow_Left".
        /// Code numbers are neither contiguous nor listed in order, and order has no effect on
        /// lookup. The 59 entries map to 59 distinct enum values. An unknown code makes the indexer
        /// throw KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public static readonly Dictionary<string, ControllerMapperKeyboardOrMouseElementsIdentifiersEnum> dictMapRewiredIdentifiersWithKeyboardOrMouseElementCustom
            = new Dictionary<string, ControllerMapperKeyboardOrMouseElementsIdentifiersEnum>()
                { 
                    { "M000", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_MOVE_HORIZONTAL }, 
                    { "M001", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_MOVE_VERTICAL }, 

                    { "M003", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_LEFT_BUTTON },
                    { "M004", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_RIGHT_BUTTON }, 
                    { "M005", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_MIDDLE_BUTTON }, 
                    { "M002", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_WHEEL }, 
                    { "M010", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_WHEEL_HORIZONTAL }, 
                    { "M006", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_BTN_4 }, 
                    { "M007", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_BTN_5 }, 
                    { "M008", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_BTN_6 }, 
                    { "M009", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MOUSE_BTN_7 }, 

                    { "K060", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.ESCAPE }, 
                    { "K058", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.ENTER }, 
                    { "K055", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.BACKSPACE }, 
                    { "K117", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.MAJ }, 
                    { "K119", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.CTRL }, 
                    { "K121", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.ALT }, 
                    { "K054", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.SPACE }, 
                    { "K056", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.TAB }, 

                    { "K092", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.LEFT_ARROW }, 
                    { "K091", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.RIGHT_ARROW }, 
                    { "K089", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.UP_ARROW }, 
                    { "K090", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.DOWN_ARROW }, 

                    { "K028", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_1 }, 
                    { "K029", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_2 }, 
                    { "K030", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_3 }, 
                    { "K031", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_4 }, 
                    { "K032", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_5 }, 
                    { "K033", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_6 }, 
                    { "K034", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_7 }, 
                    { "K035", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_8 }, 
                    { "K036", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_9 }, 
                    { "K027", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_0 }, 

                    { "K001", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_A }, 
                    { "K002", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_B }, 
                    { "K003", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_C }, 
                    { "K004", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_D }, 
                    { "K005", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_E }, 
                    { "K006", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_F }, 
                    { "K007", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_G }, 
                    { "K008", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_H }, 
                    { "K009", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_I }, 
                    { "K010", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_J }, 
                    { "K011", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_K }, 
                    { "K012", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_L }, 
                    { "K013", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_M }, 
                    { "K014", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_N }, 
                    { "K015", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_O }, 
                    { "K016", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_P }, 
                    { "K017", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_Q }, 
                    { "K018", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_R }, 
                    { "K019", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_S }, 
                    { "K020", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_T }, 
                    { "K021", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_U }, 
                    { "K022", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_V }, 
                    { "K023", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_W }, 
                    { "K024", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_X }, 
                    { "K025", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_Y }, 
                    { "K026", ControllerMapperKeyboardOrMouseElementsIdentifiersEnum.KEY_Z }, 
                };

        /// <summary>
        /// Walks the joystick enum values and returns the first one whose GUID list in
        /// dictJoystickGUID contains guid exactly, with Xbox_360_Controller as the fallback.
        /// Because the fallback is also a real match target, the result alone cannot tell a true
        /// Xbox 360 match from "no match". A null or unlisted guid takes the fallback, since
        /// List.Contains finds no equal string. Example: "71dfe6c8-9e81-428f-a58e-c7e664b7fbed" is
        /// the second entry of the DualShock_3_Controller list, so that value is returned. The
        /// method allocates a new array through Enum.GetValues on each call.
        /// </summary>
        public static ControllerMapperTypesAndJoysticksEnum GetJoystickFromGuid(string guid)
        {
            // The starting value doubles as the answer when no list contains guid, because the
            // loop only overwrites it on a match.
            ControllerMapperTypesAndJoysticksEnum lJoystick = ControllerMapperTypesAndJoysticksEnum.Xbox_360_Controller;
            // Enum.GetValues yields values in ascending numeric order, so if one GUID were listed
            // under two joystick types, the type with the lower enum value would win. Moving
            // entries between lists or renumbering the enum can therefore change which type is
            // returned.
            foreach (ControllerMapperTypesAndJoysticksEnum joystick in Enum.GetValues(typeof(ControllerMapperTypesAndJoysticksEnum)))
            {
                // The ContainsKey guard skips enum values that have no GUID list, such as
                // Super_Famicom_30_Pro_Plus_Bluetooth; without it the indexer would throw
                // KeyNotFoundException on the first such value. The second clause does a linear,
                // ordinal, case-sensitive search of that type's list.
                if(dictJoystickGUID.ContainsKey(joystick)
                   && dictJoystickGUID[joystick].Contains(guid))
                {
                    // A match replaces the fallback; this assignment is the only way the method
                    // returns anything other than Xbox_360_Controller.
                    lJoystick = joystick;
                    // Stopping at the first match makes enum order decide between overlapping
                    // lists; removing the break would make the last matching type win.
                    break;
                }
            }

            // The returned value is always either the first matching type or the fallback, and is
            // always a key of dictJoystickGUID.
            return lJoystick;
        }

        /// <summary>
        /// Finds the asset name paired with identifier in the joystick's list in
        /// dictJoystickElementIdentifiers, or returns string.Empty when the joystick has no list or
        /// the list lacks that identifier. It is the second step after GetJoystickFromGuid or the
        /// integer element map. Example: (DualShock_4_Controller_USB, center2) scans to the last
        /// pair and returns "PS4_Options". (Switch_Pro_Controller, action_bottom_row_3) finds no
        /// pair and returns string.Empty. When a list repeats an identifier, the first pair wins.
        /// </summary>
        public static string GetAssetNameFromJoystickButtonIdentifier(ControllerMapperTypesAndJoysticksEnum joystick, ControllerMapperJoystickElementsIdentifiersEnum identifier)
        {
            // string.Empty is both the initial value and the not-found result, so callers see the
            // same string for an unknown joystick and for an unknown identifier.
            string assetName = string.Empty;

            // Both guards must pass before First runs: ContainsKey prevents KeyNotFoundException
            // from the indexer, and Any prevents InvalidOperationException, which First throws
            // when nothing matches. Each check indexes the dictionary separately, and Any plus
            // First scan the list twice, once to test and once to fetch.
            if(dictJoystickElementIdentifiers.ContainsKey(joystick) 
               && dictJoystickElementIdentifiers[joystick].Any(x => x.Item1 == identifier))
            {
                // First returns the earliest pair whose Item1 equals identifier, so list order
                // decides between duplicates; Item2 of that pair is the asset name returned.
                assetName = dictJoystickElementIdentifiers[joystick].First(x => x.Item1 == identifier).Item2;
            }

            // The result is either a stored Item2 from the chosen list or string.Empty from the
            // initial assignment; no other value is possible.
            return assetName;
        }

        /// <summary>
        /// Returns the icon name for a keyboard or mouse identifier. It returns "" when the
        /// identifier is not in dictKeyboardOrMouseElementIdentifiers, and also when its stored name
        /// is "".
        /// </summary>
        public static string GetAssetNameFromKeyboardOrMouseButtonIdentifier(ControllerMapperKeyboardOrMouseElementsIdentifiersEnum key)
        {
            // Starts from string.Empty so that an identifier absent from the table produces a
            // result without throwing.
            string assetName = string.Empty;

            // ContainsKey is required because the dictionary indexer throws KeyNotFoundException
            // for a missing key. An enum value added without a row in
            // dictKeyboardOrMouseElementIdentifiers falls through to the initial value. Any code
            // resolved through dictMapRewiredIdentifiersWithKeyboardOrMouseElementCustom passes
            // this check, since every value of that table is keyed here.
            if(dictKeyboardOrMouseElementIdentifiers.ContainsKey(key))
            {
                // Reads the stored name for the key, which ContainsKey has already found. Example:
                // KEY_Z gives "Keyboard_White_Z", and MOUSE_WHEEL gives
                // "Keyboard_White_Mouse_Wheel".
                assetName = dictKeyboardOrMouseElementIdentifiers[key];   
            }

            // The caller gets either the stored asset name or the initial string.Empty; the method
            // never throws for an enum value, listed or not.
            return assetName;
        }
    }
}
