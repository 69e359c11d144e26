// The `init` scene: init (the boot) and the objects that live from the start, kept across scenes.
using System.Collections.Generic;
using UnityEngine;

public static class InitScene {
	[Scene("init")]
	static void Build() {
		Kit.Add<init>("init");
		Kit.Add<AppConfigController>("AppConfigController");
		Kit.Add<RemoteServiceController>("RemoteServiceController");
		Kit.Add<SwitchProjectController>("SwitchProjectController");
		DebugSetting debugSetting = Kit.Add<DebugSetting>("DebugSetting");
		debugSetting.l_debugClass = new List<DebugClass>();
		debugSetting.gameObject.AddComponent<DontDestroyOnLoad>();
	}
}
