/**
 * Контроллер эффектов.
 * */
public class EffectController : IEffectData
{
	/**
	 * Связанная модель.
	 * */
	private EffectModel effectModel;

	/**
	 * Получить эффект.
	 * */
	public EffectView GetEffect(string effectID){
		// Indexes the dictionary directly, so an ID absent from the configuration throws
		// KeyNotFoundException.
		return this.effectModel.effects [effectID];
	}

	/**
	 * Чтение конфигурации.
	 * */
	[Inject]
	public IConfigData configData { get; set; }

	/// <summary>
	/// Runs after injection, so configData is set when Load reads the effect info from it.
	/// </summary>
	[PostConstruct]
	public void PostConstruct(){
		this.Load ();
	}

    /**
     * Загрузка.
     */
    private void Load()
    {
        this.effectModel = new EffectModel();
        this.LoadEffects();
    }

	/**
	 * Инициализировать эффекты.
	 * */
	private void LoadEffects(){
		EffectInfo[] effectsInfo = configData.GetEffects();
		foreach (EffectInfo effectInfo in effectsInfo) {
			string id = effectInfo.ID;
			string path = effectInfo.Path;
			// Resources.Load returns null when no EffectView is at the path, and that null is
			// stored; a repeated ID overwrites the earlier entry.
			EffectView effect = UnityEngine.Resources.Load<EffectView>(path);
			this.effectModel.effects [id] = effect;
		}
	}
}
