// Automation example: run with Mono's csharp shell against the built assemblies (see README.md).
using torneTec.PlatformManagement.Automation;

// The host creates the platform; a script sees it only through IPmXCPonFlexRayPlatform.
IPmXCPonFlexRayPlatform platform = (IPmXCPonFlexRayPlatform)Activator.CreateInstance(
    Type.GetType("torneTec.PlatformObjects.XcpOnFlexRayPlatform, torneTec.Platform.XcpOnFlexRayDeviceExtension", true));

IPmFlexRayController controller = platform.InterfaceSelection.AvailableControllers.Item(1);
controller.Select();
Console.WriteLine("Selected controller: " + platform.InterfaceSelection.SelectedController);

IPmXCPonFlexRaySettings xcp = platform.XCPonFlexRaySettings;
xcp.T1_FLX = 250;
xcp.NAX = 100;
Console.WriteLine("T1_FLX: " + xcp.T1_FLX + " ms, NAX: " + xcp.NAX);

IPmXCPonFlexRayPoolBuffer buffer = xcp.PoolBuffers.Add();
buffer.SlotIdentifier.Value = 30;
Console.WriteLine("Added pool buffer " + buffer.BufferIdentifier + " in slot " + buffer.SlotIdentifier.Value
    + "; pool buffers: " + xcp.PoolBuffers.Count);
