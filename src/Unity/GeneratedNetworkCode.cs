/*
 * Static readers and writers that put RCC_UNetNetwork vehicle input, lights, transform and
 * configuration records, and the sync lists holding them, onto UNet NetworkWriter and
 * NetworkReader streams. Each writer has a reader that must consume exactly the same fields in the
 * same order with the same encoding, because the stream carries no field names or tags. Lists and
 * float arrays are prefixed with a 16-bit count, gear-like ints use packed uint32, and enums
 * travel as Int32. Per-item list encoding is delegated to each list's own SerializeItem and
 * DeserializeItem.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Unity
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public class GeneratedNetworkCode
    {
    /// <summary>
    /// Reads a 16-bit count, then that many items using the list's DeserializeItem, so the stream
    /// must have been produced by the matching _WriteStruct method.
    /// </summary>
    public static void _ReadStructSyncListVehicleTransform_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader, RCC_UNetNetwork.SyncListVehicleTransform instance)
    {
        ushort num = reader.ReadUInt16();
        // The list is cleared first, so the call replaces its contents instead of appending. For
        // example, a list holding 5 items that reads a count of 3 ends with exactly the 3 new
        // items.
        instance.Clear();
        // The counter is a ushort like the count it compares against. Because i stays below num,
        // which is at most 65535, i + 1 always fits.
        for (ushort i = 0; i < num; i = (ushort) (i + 1))
        {
            instance.AddInternal(instance.DeserializeItem(reader));
        }
    }


    public static void _WriteStructSyncListVehicleTransform_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleTransform value)
    {
        // The count goes first as a 16-bit value, so the reader's ReadUInt16 consumes exactly this
        // prefix.
        ushort count = value.Count;
        writer.Write(count);
        for (ushort i = 0; i < count; i = (ushort) (i + 1))
        {
            // Item bytes come from the list's SerializeItem, which must stay the mirror image of
            // its DeserializeItem.
            value.SerializeItem(writer, value.GetItem(i));
        }
    }


    /// <summary>
    /// Same clear-then-append pattern as the transform list, using the input list's own item
    /// encoding.
    /// </summary>
    public static void _ReadStructSyncListVehicleInput_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader, RCC_UNetNetwork.SyncListVehicleInput instance)
    {
        ushort num = reader.ReadUInt16();
        instance.Clear();
        for (ushort i = 0; i < num; i = (ushort) (i + 1))
        {
            instance.AddInternal(instance.DeserializeItem(reader));
        }
    }


    /// <summary>
    /// Writes the 16-bit count, then each input item through the list's SerializeItem.
    /// </summary>
    public static void _WriteStructSyncListVehicleInput_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleInput value)
    {
        ushort count = value.Count;
        writer.Write(count);
        for (ushort i = 0; i < count; i = (ushort) (i + 1))
        {
            value.SerializeItem(writer, value.GetItem(i));
        }
    }


    public static void _WriteArraySingle_None(UnityEngine.Networking.NetworkWriter writer, float[] value)
    {
        // A null array is written as count 0, the same bytes as an empty array. The reader
        // therefore rebuilds it as a zero-length array, not null.
        if (value == null)
        {
            writer.Write((ushort) 0);
        }

        else
        {
            // The layout is the length as a ushort followed by each element as a single. For
            // example, {1.5f, 2f} becomes 2, 1.5, 2.
            ushort num = (ushort) value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i = (ushort) (i + 1))
            {
                writer.Write(value[i]);
            }
        }
    }


    public static float[] _ReadArraySingle_None(UnityEngine.Networking.NetworkReader reader)
    {
        // The 16-bit prefix is widened to int so it can size the array and drive an int loop.
        int num = reader.ReadUInt16();
        if (num == 0)
        {
            // Count 0 returns a fresh empty array, so callers never receive null from this reader.
            return new float[0];
        }

        float[] localValue = new float[num];
        for (int i = 0; i < num; i = i + 1)
        {
            localValue[i] = reader.ReadSingle();
        }

        return localValue;
    }


    /// <summary>
    /// Same clear-then-append pattern, using the configuration list's own item encoding.
    /// </summary>
    public static void _ReadStructSyncListVehicleConfigurations_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader, RCC_UNetNetwork.SyncListVehicleConfigurations instance)
    {
        ushort num = reader.ReadUInt16();
        instance.Clear();
        for (ushort i = 0; i < num; i = (ushort) (i + 1))
        {
            instance.AddInternal(instance.DeserializeItem(reader));
        }
    }


    /// <summary>
    /// Writes the 16-bit count, then each configuration item through the list's SerializeItem.
    /// </summary>
    public static void _WriteStructSyncListVehicleConfigurations_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleConfigurations value)
    {
        ushort count = value.Count;
        writer.Write(count);
        for (ushort i = 0; i < count; i = (ushort) (i + 1))
        {
            value.SerializeItem(writer, value.GetItem(i));
        }
    }


    /// <summary>
    /// Same clear-then-append pattern, using the lights list's own item encoding.
    /// </summary>
    public static void _ReadStructSyncListVehicleLights_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader, RCC_UNetNetwork.SyncListVehicleLights instance)
    {
        ushort num = reader.ReadUInt16();
        instance.Clear();
        for (ushort i = 0; i < num; i = (ushort) (i + 1))
        {
            instance.AddInternal(instance.DeserializeItem(reader));
        }
    }


    /// <summary>
    /// Writes the 16-bit count, then each lights item through the list's SerializeItem.
    /// </summary>
    public static void _WriteStructSyncListVehicleLights_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleLights value)
    {
        ushort count = value.Count;
        writer.Write(count);
        for (ushort i = 0; i < count; i = (ushort) (i + 1))
        {
            value.SerializeItem(writer, value.GetItem(i));
        }
    }


    public static RCC_UNetNetwork.VehicleInput _ReadVehicleInput_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader)
    {
        // Object-initializer assignments run in textual order, so this list is the read order and
        // must match _WriteVehicleInput_RCC_UNetNetwork field for field. Gear and direction arrive
        // as packed uint32 and are cast back to int unchecked. A negative value such as -1 is
        // written as 4294967295 and reads back as -1.
        return new RCC_UNetNetwork.VehicleInput
        {
            gasInput = reader.ReadSingle(),
            brakeInput = reader.ReadSingle(),
            steerInput = reader.ReadSingle(),
            handbrakeInput = reader.ReadSingle(),
            boostInput = reader.ReadSingle(),
            clutchInput = reader.ReadSingle(),
            idleInput = reader.ReadSingle(),
            gear = (int) reader.ReadPackedUInt32(),
            direction = (int) reader.ReadPackedUInt32(),
            changingGear = reader.ReadBoolean(),
            fuelInput = reader.ReadSingle(),
            engineRunning = reader.ReadBoolean(),
            canGoReverseNow = reader.ReadBoolean()
        };
    }


    /// <summary>
    /// Field order and encodings here define the wire layout that _ReadVehicleInput_RCC_UNetNetwork
    /// expects: seven floats, two packed ints, then a bool, a float and two bools.
    /// </summary>
    public static void _WriteVehicleInput_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.VehicleInput value)
    {
        writer.Write(value.gasInput);
        writer.Write(value.brakeInput);
        writer.Write(value.steerInput);
        writer.Write(value.handbrakeInput);
        writer.Write(value.boostInput);
        writer.Write(value.clutchInput);
        writer.Write(value.idleInput);
        writer.WritePackedUInt32((uint) value.gear);
        writer.WritePackedUInt32((uint) value.direction);
        writer.Write(value.changingGear);
        writer.Write(value.fuelInput);
        writer.Write(value.engineRunning);
        writer.Write(value.canGoReverseNow);
    }


    public static RCC_UNetNetwork.VehicleLights _ReadVehicleLights_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader)
    {
        // indicatorsOn travels as its Int32 value, so both ends must agree on the numbering of
        // RCC_CarControllerV3.IndicatorsOn.
        return new RCC_UNetNetwork.VehicleLights
        {
            lowBeamHeadLightsOn = reader.ReadBoolean(),
            highBeamHeadLightsOn = reader.ReadBoolean(),
            indicatorsOn = (RCC_CarControllerV3.IndicatorsOn) reader.ReadInt32()
        };
    }


    /// <summary>
    /// Writes two bools, then the indicator enum as an int, matching the reader's order.
    /// </summary>
    public static void _WriteVehicleLights_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.VehicleLights value)
    {
        writer.Write(value.lowBeamHeadLightsOn);
        writer.Write(value.highBeamHeadLightsOn);
        writer.Write((int) value.indicatorsOn);
    }


    public static RCC_UNetNetwork.VehicleTransform _ReadVehicleTransform_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader)
    {
        // Reads position, rotation, linear velocity and angular velocity with NetworkReader's own
        // Vector3 and Quaternion readers, in the same order the writer emits them.
        return new RCC_UNetNetwork.VehicleTransform
        {
            position = reader.ReadVector3(),
            rotation = reader.ReadQuaternion(),
            rigidLinearVelocity = reader.ReadVector3(),
            rigidAngularVelocity = reader.ReadVector3()
        };
    }


    /// <summary>
    /// Order must stay position, rotation, linear velocity, angular velocity to match the reader.
    /// </summary>
    public static void _WriteVehicleTransform_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.VehicleTransform value)
    {
        writer.Write(value.position);
        writer.Write(value.rotation);
        writer.Write(value.rigidLinearVelocity);
        writer.Write(value.rigidAngularVelocity);
    }


    public static RCC_UNetNetwork.VehicleConfigurations _ReadVehicleConfigurations_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader)
    {
        // Fields are read in textual order and must mirror
        // _WriteVehicleConfigurations_RCC_UNetNetwork. cambers is a length-prefixed array in the
        // middle of the record, so every later field's position in the stream depends on how many
        // cambers were written. wheelTypeChoise comes in as an Int32 enum value, and totalGears
        // comes in as packed uint32 like gear and direction.
        return new RCC_UNetNetwork.VehicleConfigurations
        {
            gear = (int) reader.ReadPackedUInt32(),
            direction = (int) reader.ReadPackedUInt32(),
            changingGear = reader.ReadBoolean(),
            semiAutomaticGear = reader.ReadBoolean(),
            fuelInput = reader.ReadSingle(),
            engineRunning = reader.ReadBoolean(),
            cambers = _ReadArraySingle_None(reader),
            applyEngineTorqueToExtraRearWheelColliders = reader.ReadBoolean(),
            wheelTypeChoise = (RCC_CarControllerV3.WheelType) reader.ReadInt32(),
            biasedWheelTorque = reader.ReadSingle(),
            canGoReverseNow = reader.ReadBoolean(),
            engineTorque = reader.ReadSingle(),
            brakeTorque = reader.ReadSingle(),
            minEngineRPM = reader.ReadSingle(),
            maxEngineRPM = reader.ReadSingle(),
            engineInertia = reader.ReadSingle(),
            useRevLimiter = reader.ReadBoolean(),
            useExhaustFlame = reader.ReadBoolean(),
            useClutchMarginAtFirstGear = reader.ReadBoolean(),
            highspeedsteerAngle = reader.ReadSingle(),
            highspeedsteerAngleAtspeed = reader.ReadSingle(),
            antiRollFrontHorizontal = reader.ReadSingle(),
            antiRollRearHorizontal = reader.ReadSingle(),
            antiRollVertical = reader.ReadSingle(),
            maxspeed = reader.ReadSingle(),
            engineHeat = reader.ReadSingle(),
            engineHeatMultiplier = reader.ReadSingle(),
            totalGears = (int) reader.ReadPackedUInt32(),
            gearShiftingDelay = reader.ReadSingle(),
            gearShiftingThreshold = reader.ReadSingle(),
            clutchInertia = reader.ReadSingle(),
            NGear = reader.ReadBoolean(),
            launched = reader.ReadSingle(),
            ABS = reader.ReadBoolean(),
            TCS = reader.ReadBoolean(),
            ESP = reader.ReadBoolean(),
            steeringHelper = reader.ReadBoolean(),
            tractionHelper = reader.ReadBoolean(),
            applyCounterSteering = reader.ReadBoolean(),
            useNOS = reader.ReadBoolean(),
            useTurbo = reader.ReadBoolean()
        };
    }


    /// <summary>
    /// Produces the same bytes as _WriteArraySingle_None: a ushort count, or 0 for null, followed
    /// by the floats. _ReadArraySingle_None therefore reads what this writes.
    /// </summary>
    public static void WriteFloatArray(UnityEngine.Networking.NetworkWriter writer, float[] value)
    {
        if (value == null)
        {
            writer.Write((ushort) 0);
        }

        else
        {
            ushort num = (ushort) value.Length;
            writer.Write(num);
            for (ushort i = 0; i < value.Length; i = (ushort) (i + 1))
            {
                writer.Write(value[i]);
            }
        }
    }


    /// <summary>
    /// This write order defines the configuration wire layout and must match
    /// _ReadVehicleConfigurations_RCC_UNetNetwork exactly. Inserting, removing or reordering a
    /// field here without the same change in the reader shifts every later value.
    /// </summary>
    public static void _WriteVehicleConfigurations_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.VehicleConfigurations value)
    {
        writer.WritePackedUInt32((uint) value.gear);
        writer.WritePackedUInt32((uint) value.direction);
        writer.Write(value.changingGear);
        writer.Write(value.semiAutomaticGear);
        writer.Write(value.fuelInput);
        writer.Write(value.engineRunning);
        // The camber array is written with its own count prefix, and the reader decodes it with
        // _ReadArraySingle_None.
        WriteFloatArray(writer, value.cambers);
        writer.Write(value.applyEngineTorqueToExtraRearWheelColliders);
        // The wheel type is sent as its int value and cast back to RCC_CarControllerV3.WheelType
        // on read.
        writer.Write((int) value.wheelTypeChoise);
        writer.Write(value.biasedWheelTorque);
        writer.Write(value.canGoReverseNow);
        writer.Write(value.engineTorque);
        writer.Write(value.brakeTorque);
        writer.Write(value.minEngineRPM);
        writer.Write(value.maxEngineRPM);
        writer.Write(value.engineInertia);
        writer.Write(value.useRevLimiter);
        writer.Write(value.useExhaustFlame);
        writer.Write(value.useClutchMarginAtFirstGear);
        writer.Write(value.highspeedsteerAngle);
        writer.Write(value.highspeedsteerAngleAtspeed);
        writer.Write(value.antiRollFrontHorizontal);
        writer.Write(value.antiRollRearHorizontal);
        writer.Write(value.antiRollVertical);
        writer.Write(value.maxspeed);
        writer.Write(value.engineHeat);
        writer.Write(value.engineHeatMultiplier);
        // totalGears uses the packed encoding, matching the reader's ReadPackedUInt32.
        writer.WritePackedUInt32((uint) value.totalGears);
        writer.Write(value.gearShiftingDelay);
        writer.Write(value.gearShiftingThreshold);
        writer.Write(value.clutchInertia);
        writer.Write(value.NGear);
        writer.Write(value.launched);
        writer.Write(value.ABS);
        writer.Write(value.TCS);
        writer.Write(value.ESP);
        writer.Write(value.steeringHelper);
        writer.Write(value.tractionHelper);
        writer.Write(value.applyCounterSteering);
        writer.Write(value.useNOS);
        writer.Write(value.useTurbo);
    }
    }
}
