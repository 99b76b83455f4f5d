/*
 * Turns field actions into a queue of explosion effects. Explode maps each item action of a field
 * action, by the field state and the item's explosion kind, to an ExplodeAction holding a state,
 * an effect ID and a position, and enqueues it in ExplodeModel. Consumers poll HasAction and
 * GetAction to drain the queue in order, and resolve each effect ID through GetEffectView.
 * PostConstruct must run first, after ConfigData is injected, because it builds the model from the
 * configured field size.
 */
using System.Collections.Generic;

/**
 * Состояние взрыва
 * */
public class ExplodeAction
{
	/// <summary>
	/// Set only by the constructor and exposed read-only, so an action cannot change after it is
	/// queued.
	/// </summary>
	private ExplodeState state;
	private string effectID;
	private Position position;

	public ExplodeAction(ExplodeState state, string effectID, Position position){
		this.state = state;
		this.effectID = effectID;
		this.position = position;
	}

	public ExplodeState State{
		get{
			return this.state;
		}
	}

	public string EffectID{
		get{
			return this.effectID;
		}
	}

	public Position Position{
		get{
			return this.position;
		}
	}
}

/**
 * Модель взрывов.
 * */
public class ExplodeModel
{
	private int width;
	private int height;

	/// <summary>
	/// Public queue filled by ExplodeController.AddAction and drained in first-in first-out order
	/// by GetAction.
	/// </summary>
	public Queue<ExplodeAction> actions;

	public ExplodeModel(int width, int height){
		this.width = width;
		this.height = height;
		this.actions = new Queue<ExplodeAction>();
	}

	public int Width{
		get{
			return this.width;
		}
	}

	public int Height{
		get{
			return this.height;
		}
	}
}

/**
 * Контроллер взрывов
 * */
public class ExplodeController : IExplodeData, IExplodeCommand
{
	/**
	 * Связанная модель.
	 * */
	private ExplodeModel explodeModel;

	/**
	 * Получить ширину.
	 * */
	public int GetWidth(){
		return this.explodeModel.Width;
	}

	/**
	 * Получить высоту.
	 * */
	public int GetHeight(){
		return this.explodeModel.Height;
	}

	/**
	 * Получить наличие действий остались.
	 * */
	public bool HasAction(){
		return this.explodeModel.actions.Count > 0;
	}

	/**
	 * Получить действие.
	 * */
	public ExplodeAction GetAction(){
		// Queue.Dequeue throws InvalidOperationException when the queue is empty, so check
		// HasAction before each call.
		return this.explodeModel.actions.Dequeue ();
	}

	/**
	 * Получить effectView.
	 * */
	public EffectView GetEffectView(string effectID){
		// With IEffectData bound to EffectController, an effect ID that it did not load throws
		// KeyNotFoundException.
		return this.EffectData.GetEffect (effectID);
	}

	/**
	 * Подготовить взрывы.
	 * */
	public void Explode(FieldAction fieldAction){
		// One state applies to every item action in the batch; Create and Collect queue nothing,
		// and BonusTime and Bonus both queue the same bonus effect.
		FieldState state = fieldAction.State;
		foreach (ItemAction itemAction in fieldAction.Actions) {
			switch (state)
			{
			case FieldState.HExplode:
				this.HExplode(itemAction);
				break;
			case FieldState.VExplode:
				this.VExplode(itemAction);
				break;
			case FieldState.Create:
				break;
			case FieldState.Remove:
				this.Remove(itemAction);
				break;
			case FieldState.Collect:
				break;
			case FieldState.BonusTime:
				this.Bonus(itemAction);
				break;
			case FieldState.Bonus:
				this.Bonus(itemAction);
				break;
			}
		}
	}

	/**
	 * Лошадка.
	 * */
	private void HExplode(ItemAction itemAction){
		int instanceID = itemAction.InstanceID;
		Position position = itemAction.Position;
		EventInfo eventInfo = itemAction.Action;
		string explosion = eventInfo.Explosion;
		ExplodeState state;
		string effectID;
		// Only Line, Rect and Cross queue an action; any other value, null included, returns with
		// nothing queued. Rect and Cross share their effect with the vertical case, and only Line
		// differs.
		switch (explosion) {
		case "Line":
			state = ExplodeState.HLine;
			effectID = "effect_explode_hline";
			break;
		case "Rect":
			state = ExplodeState.Rect;
			effectID = "effect_explode_rect";
			break;
		case "Cross":
			state = ExplodeState.Cross;
			effectID = "effect_explode_cross";
			break;
		default:
			return;
		}
		this.AddAction(state, effectID, position);
	}

	/**
	 * Гусеница.
	 * */
	private void VExplode(ItemAction itemAction){
		int instanceID = itemAction.InstanceID;
		Position position = itemAction.Position;
		EventInfo eventInfo = itemAction.Action;
		string explosion = eventInfo.Explosion;
		ExplodeState state;
		string effectID;
		// Mirrors HExplode, except that Line maps to the vertical line state and effect.
		switch (explosion) {
		case "Line":
			state = ExplodeState.VLine;
			effectID = "effect_explode_vline";
			break;
		case "Rect":
			state = ExplodeState.Rect;
			effectID = "effect_explode_rect";
			break;
		case "Cross":
			state = ExplodeState.Cross;
			effectID = "effect_explode_cross";
			break;
		default:
			return;
		}
		this.AddAction(state, effectID, position);
	}

	/**
	 * Бонус.
	 * */
	private void Bonus(ItemAction itemAction){
		Position position = itemAction.Position;
		string effectID = "effect_bonus";
		this.AddAction(ExplodeState.Bonus, effectID, position);
	}

	/**
	 * Удаление.
	 * */
	private void Remove(ItemAction itemAction){
		Position position = itemAction.Position;
		string effectID = "effect_remove";
		this.AddAction(ExplodeState.Remove, effectID, position);
	}

	/**
	 * Чтение конфигурации.
	 * */
	[Inject]
	public IConfigData ConfigData { get; set; }

	/**
	 * Чтение данных.
	 * */
	[Inject]
	public IEffectData EffectData { get; set; }

	[PostConstruct]
	public void PostConstruct(){
		this.Load ();
	}

	/**
	 * Загрузка.
	 * */
	private void Load(){
		// Width and height are copied once here, so later changes to the field configuration do
		// not reach the model.
		FieldInfo fieldInfo = this.ConfigData.GetField ();
		int width = fieldInfo.Width;
		int height = fieldInfo.Height;
		this.explodeModel = new ExplodeModel (width, height);
	}

	/**
	 * Добавить состояние.
	 * */
	private void AddAction(ExplodeState state, string effectID, Position position){
		ExplodeAction explodeAction = new ExplodeAction (state, effectID, position);
		this.explodeModel.actions.Enqueue (explodeAction);
	}
}
