using UnityEngine;

namespace Host {

	/// <summary>
	/// The play group's part of the shared prefabs: particles for the world manager's pools, the paintings objects
	/// the game camera carries and the palette the world manager looks up.
	/// </summary>
	public static class PlayPrefabs {

		public static void Create () {
			VD_GameWorldManager world = Prefabs.GameWorldManager.GetComponent<VD_GameWorldManager>();
			world.iceParticlePrefab = Particle("IceParticle");
			world.bounceParticlePrefab = Particle("BounceParticle");
			world.stickedStartParticlePrefab = Particle("StickedParticle");
			world.fireParticlePrefab = Particle("FireParticle");
			world.sparkParticlePrefab = Particle("SparkParticle");
			world.jumpParticlePrefab = Particle("JumpParticle");
			world.cursorParticlePrefab = Particle("CursorParticle");
			VD_BrushManager brush = Prefabs.BrushManager.GetComponent<VD_BrushManager>();
			brush.paintParticlePrefab = Particle("PaintParticle", "Black", "Blue", "Green", "Brown", "Red", "Yellow", "White");
			brush.stickedFloorParticlePrefab = Particle("StickedFloorParticle");

			Scenes.Obj("Paintings", Prefabs.GameCamera.transform, typeof(MeshRenderer)).renderer.material = new Material("Paintings");
			Scenes.Obj("PaintingsCamera", Prefabs.GameCamera.transform, typeof(Camera), typeof(VD_PaintingsCamera));
			Engine.MakePrefab(Prefabs.GameCamera);

			Scenes.Obj("HudPalette", Prefabs.HudManager.transform, typeof(VD_HudPalette));
			Engine.MakePrefab(Prefabs.HudManager);
		}

		/// <summary>
		/// A pooled particle: a 32x32 packed sprite that plays one of its animations once (a third of a second).
		/// </summary>
		static GameObject Particle (string name, params string[] animations) {
			if (animations.Length == 0) animations = new[] { "Play" };
			GameObject go = Scenes.Obj(name, null, typeof(MeshFilter), typeof(MeshRenderer), typeof(PackedSprite), typeof(VD_GraphicsSprite), typeof(VD_LogicParticle));
			PackedSprite sprite = go.GetComponent<PackedSprite>();
			sprite.width = sprite.height = 32;
			sprite.animations = System.Array.ConvertAll(animations, a => new UVAnimation(a, 5, 15, 0));
			VD_LogicParticle particle = go.GetComponent<VD_LogicParticle>();
			particle.particleAnimation = animations[0];
			particle.minScale = 0.5f;
			particle.maxScale = 3;
			return Engine.MakePrefab(go);
		}
	}
}
