/// <summary>
/// Действие предмета
/// </summary>
public class ItemAction : IAction
{
	/// <summary>
	/// Идентификатор модели.
	/// </summary>
	private int instanceID;
	/// <summary>
	/// Идентификатор модели предмета.
	/// </summary>
	private int itemID;
	/// <summary>
	/// Позиция просадки
	/// </summary>
	private Position position;
	/// <summary>
	/// Данные события
	/// </summary>
	private EventInfo action;

	/// <summary>
	/// Конструктор
	/// </summary>
	public ItemAction(int instanceID, int itemID, Position position){
		this.instanceID = instanceID;
		this.itemID = itemID;
		this.position = position;
		// Without explicit event data, a new EventInfo is used so that Action is never null here.
		this.action = new EventInfo();
	}

	/// <summary>
	/// Конструктор
	/// </summary>
	public ItemAction(int instanceID, int itemID, Position position, EventInfo action){
		this.instanceID = instanceID;
		this.itemID = itemID;
		this.position = position;
		this.action = action;
	}

	/// <summary>
	/// Идентификатор модели.
	/// </summary>
	public int InstanceID{
		get{
			return this.instanceID;
		}
	}

	/// <summary>
	/// Идентификатор модели предмета.
	/// </summary>
	public int ItemID{
		get{
			return this.itemID;
		}
	}

	/// <summary>
	/// Позиция просадки
	/// </summary>
	public Position Position{
		get{
			return this.position;
		}
	}

	/// <summary>
	/// Данные события
	/// </summary>
	public EventInfo Action{
		get{
			return this.action;
		}
	}
}
