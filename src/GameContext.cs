/*
 * Sets up the application's dependency-injection context on StrangeIoC's MVCSContext. mapBindings
 * registers each group of interfaces against one singleton controller, and the constructor records
 * the context in a static field so that Inject can fill the [Inject] properties of objects created
 * outside the binder. Controllers that expose several interfaces are bound with chained Bind
 * calls, so every consumer of any of those interfaces receives the same instance and sees the same
 * state.
 */
using strange.extensions.context.impl;
using UnityEngine;

/// <summary>
/// Signals and Controllers for application
/// </summary>
public class GameContext : MVCSContext
{
	/// <summary>
	/// The last context constructed. Inject reads it, so calling Inject before any GameContext
	/// exists fails with a null reference, and a second context replaces the first.
	/// </summary>
	private static GameContext instance;

	/// <summary>
	/// Create context
	/// </summary>
	public GameContext(MonoBehaviour view, bool autoMapping) : base(view, autoMapping) { 
		GameContext.instance = this;
	}

	/// <summary>
	/// Inject dependence in the given object
	/// </summary>
	public static void Inject(object target) { 
		// Fills the [Inject] members of an object that already exists, such as one created with
		// new, so that it can reach the singletons bound below.
		instance.injectionBinder.injector.Inject(target, false);
	}

	/// <summary>
	/// Mapping
	/// </summary>
	protected override void mapBindings() {
		// [General config]
		injectionBinder.Bind<IConfigData>().To<ConfigController> ().ToSingleton ();
		// ToSingleton creates one controller and hands that same object to every injection point
		// that asks for the interface.
		injectionBinder.Bind<ISaveCommand>().To<SaveController>().ToSingleton();
		injectionBinder.Bind<ISpriteData> ().To<SpriteController> ().ToSingleton ();
		// [Statistics]
		injectionBinder.Bind<IBestScoreCommand>().Bind<IBestScoreData>().Bind<IBestScoreListener> ().To<BestScoreController> ().ToSingleton ();
		// Chaining Bind calls maps several interfaces to one target; with ToSingleton, all of them
		// resolve to the same shared controller.
		injectionBinder.Bind<IAchievementCommand>().Bind<IAchievementData>().Bind<IAchievementListener> ().To<AchievementController> ().ToSingleton ();
		// Names are fully qualified because these types live in the
		// Assets.Source.ApplicationEventController namespace, which this file does not import.
		injectionBinder.Bind<Assets.Source.ApplicationEventController.IApplicationEventListener>().Bind<Assets.Source.ApplicationEventController.IApplicationEventCommand>().Bind<Assets.Source.ApplicationEventController.IApplicationEventData>().To<Assets.Source.ApplicationEventController.ApplicationEventController>().ToSingleton();
		injectionBinder.Bind<IStatisticsCommand> ().To<StatisticsController> ().ToSingleton ();
		injectionBinder.Bind<IGameCenterCommand>().Bind<IGameCenterData>().Bind<IGameCenterListener> ().To<GameCenterController> ().ToSingleton ();
		// [Translate]
		injectionBinder.Bind<ILocalizationCommand>().Bind<ILocalizationData>().Bind<ILocalizationListener> ().To<LocalizationController> ().ToSingleton ();
		// [Game logic]
		injectionBinder.Bind<IRefuelData>().Bind<IRefuelListener>().Bind<IRefuelCommand> ().To<RefuelController> ().ToSingleton ();
		injectionBinder.Bind<IMenuData>().Bind<IMenuCommand>().Bind<IMenuListener>().To<MenuController>().ToSingleton();
		injectionBinder.Bind<IPlayerData>().Bind<IPlayerCommand>().Bind<IPlayerListener>().To<PlayerController>().ToSingleton();

		injectionBinder.Bind<IHelmetData>().Bind<IHelmetCommand>().Bind<IHelmetListener>().To<HelmetController>().ToSingleton();
		injectionBinder.Bind<IWeaponData>().Bind<IWeaponCommand>().Bind<IWeaponListener> ().To<WeaponController>().ToSingleton();
		injectionBinder.Bind<IArmorData>().Bind<IArmorCommand>().Bind<IArmorListener>().To<ArmorController>().ToSingleton();
		injectionBinder.Bind<IChestData>().Bind<IChestCommand>().Bind<IChestListener>().To<ChestController>().ToSingleton();
		injectionBinder.Bind<ITransportData>().Bind<ITransportCommand>().Bind<ITransportListener>().To<TransportController>().ToSingleton();
		injectionBinder.Bind<ILocationData>().Bind<ILocationCommand>().Bind<ILocationListener>().To<LocationController>().ToSingleton();
		injectionBinder.Bind<IMissionData>().Bind<IMissionCommand>().Bind<IMissionListener>().To<MissionController>().ToSingleton();
		injectionBinder.Bind<IBoostData>().Bind<IBoostCommand>().Bind<IBoostListener>().To<BoostController>().ToSingleton();
		injectionBinder.Bind<IGameData>().Bind<IGameCommand>().Bind<IGameListener>().To<GameController>().ToSingleton();

		// [Logic]
		injectionBinder.Bind<IProgressData>().Bind<IProgressCommand>().Bind<IProgressListener>().To<ProgressController>().ToSingleton();
		injectionBinder.Bind<ILimitData>().Bind<ILimitCommand>().Bind<ILimitListener>().To<LimitController>().ToSingleton();
		injectionBinder.Bind<ICombatData>().Bind<ICombatCommand>().Bind<ICombatListener>().To<CombatController>().ToSingleton();
		// FieldController is bound only as data and command, with no listener interface, unlike
		// most of the controllers here.
		injectionBinder.Bind<IFieldData>().Bind<IFieldCommand>().To<FieldController> ().ToSingleton ();
		injectionBinder.Bind<ITutorialData>().Bind<ITutorialCommand>().Bind<ITutorialListener> ().To<TutorialController> ().ToSingleton ();
		injectionBinder.Bind<IResourceData>().Bind<IResourceCommand>().Bind<IResourceListener>().To<ResourceController>().ToSingleton();
		// ExplodeController injects IEffectData, so it shares this one EffectController and the
		// effects that it loaded.
		injectionBinder.Bind<IEffectData>().To<EffectController>().ToSingleton();
		injectionBinder.Bind<IWowData>().Bind<IWowCommand>().To<WowController>().ToSingleton();
		// Both interfaces map to one ExplodeController, so code holding either of them works on
		// the same action queue.
		injectionBinder.Bind<IExplodeData>().Bind<IExplodeCommand>().To<ExplodeController>().ToSingleton();
		// [Ads]
		injectionBinder.Bind<IAdCommand>().Bind<IAdData>().Bind<IAdListener>().To<AdController>().ToSingleton();
		injectionBinder.Bind<IPurchaseData>().Bind<IPurchaseCommand>().Bind<IPurchaseListener>().To<PurchaseController>().ToSingleton();
		// [Sound]
		injectionBinder.Bind<ISoundData>().Bind<ISoundCommand>().Bind<ISoundListener>().To<SoundController>().ToSingleton();
		injectionBinder.Bind<IMusicData>().Bind<IMusicCommand>().Bind<IMusicListener>().To<MusicController>().ToSingleton();
		injectionBinder.Bind<IAlertData>().Bind<IAlertCommand>().Bind<IAlertListener>().To<AlertController>().ToSingleton();
		injectionBinder.Bind<IUpgradeData>().Bind<IUpgradeCommand>().Bind<IUpgradeListener>().To<UpgradeController>().ToSingleton();

		// Bound to a single interface as a shared singleton; fully qualified for the same
		// namespace reason as the application event bindings.
		injectionBinder.Bind<Assets.Source.Configuration.IConfigurationProviderData>().To<Assets.Source.Configuration.ConfigurationProvider>().ToSingleton();
		injectionBinder.Bind<Assets.Source.BonusEffectController.IBonusEffectCommand>().Bind<Assets.Source.BonusEffectController.IBonusEffectData>().To<Assets.Source.BonusEffectController.BonusEffectController>().ToSingleton();
	}
}
