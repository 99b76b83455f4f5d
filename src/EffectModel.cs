/*
 * Holds loaded effect views by effect ID; EffectController creates and fills it.
 */
using System.Collections.Generic;

/**
 * Модель эффектов.
 * */
public class EffectModel
{
	public Dictionary<string, EffectView> effects; 

	public EffectModel(){
		this.effects = new Dictionary<string, EffectView> ();
	}
}
