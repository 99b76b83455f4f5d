using System.Collections.Generic;

/// <summary>
/// Условия "и"
/// </summary>
public class AndCondition : ICondition
{
	/// <summary>
	/// Список условий
	/// </summary>
	private List<ICondition> conditions;

	/// <summary>
	/// Конструктор
	/// </summary>
	public AndCondition(){
		this.conditions = new List<ICondition>();
	}
	/// <summary>
	/// Добавить условие
	/// </summary>
	public void AddCondition(ICondition condition){
		this.conditions.Add(condition);
	}

	/// <summary>
	/// Проверка условия
	/// </summary>
	public bool Check(string item, int count){
		foreach(ICondition condition in this.conditions){
			bool check = condition.Check(item, count);
			if (!check){
				return false;
			}
		}
		// CheckFull is not shown here; it decides the result once every child condition has
		// passed.
		return this.conditions.CheckFull();
	}

	/// <summary>
	/// Проверка условия
	/// </summary>
	public bool Check(Dictionary<string, int> items){
		foreach(ICondition condition in this.conditions){
			bool check = condition.Check(items);
			if (!check){
				return false;
			}
		}
		return this.conditions.CheckFull();
	}
}

/// <summary>
/// Условия "или"
/// </summary>
public class OrCondition : ICondition
{
	/// <summary>
	/// Список условий
	/// </summary>
	private List<ICondition> conditions;

	/// <summary>
	/// Конструктор
	/// </summary>
	public OrCondition(){
		this.conditions = new List<ICondition>();
	}
	/// <summary>
	/// Добавить условие
	/// </summary>
	public void AddCondition(ICondition condition){
		this.conditions.Add(condition);
	}

	/// <summary>
	/// Проверка условия
	/// </summary>
	public bool Check(string item, int count){
		foreach(ICondition condition in this.conditions){
			bool check = condition.Check(item, count);
			if (check){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Проверка условия
	/// </summary>
	public bool Check(Dictionary<string, int> items){
		foreach(ICondition condition in this.conditions){
			bool check = condition.Check(items);
			if (check){
				return true;
			}
		}
		return false;
	}
}

/// <summary>
/// Условия сравнений
/// </summary>
public class CompareCondition : ICondition
{
	/// <summary>
	/// Предмет
	/// </summary>
	private string item;

	/// <summary>
	/// Условие
	/// </summary>
	private string condition;

	/// <summary>
	/// Количество
	/// </summary>
	private int count;

	/// <summary>
	/// Конструктор
	/// </summary>
	public CompareCondition(string item, string condition, int count){
		this.item = item;
		this.condition = condition;
		this.count = count;
	}

	/// <summary>
	/// Проверка условия
	/// </summary>
	public bool Check(string item, int count){
		// Any other item name fails, whatever the count.
		if (item != this.item){
			return false;
		}
		switch(this.condition){
		case "==":
			return count == this.count;
		case "!=":
			return count != this.count;
		case ">=":
			return count >= this.count;
		case "<=":
			return count <= this.count;
		case ">":
			return count > this.count;
		case "<":
			return count < this.count;
		}
		// An unknown operator string always fails.
		return false;
	}

	/// <summary>
	/// Проверка условия
	/// </summary>
	public bool Check(Dictionary<string, int> items){
		// A missing item counts as 0, so "<" and "!=" conditions can pass when it is absent.
		int count = 0;
		if (items.ContainsKey(this.item)){
			count = items[this.item];
		}
		return this.Check(this.item, count);
	}
}
