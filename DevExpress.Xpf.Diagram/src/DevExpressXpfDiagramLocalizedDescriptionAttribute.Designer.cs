using System;
[System.AttributeUsage(System.AttributeTargets.All)]
internal class DevExpressXpfDiagramLocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
{
	private static System.Resources.ResourceManager rm;
	bool loaded = false;
	public DevExpressXpfDiagramLocalizedDescriptionAttribute(string name) : base(name) { }
	public override string Description
	{
		get 
		{
			if (!this.loaded)
			{
				this.loaded = true;
				if (DevExpressXpfDiagramLocalizedDescriptionAttribute.rm == null)
					lock (typeof(DevExpressXpfDiagramLocalizedDescriptionAttribute)) 
					{
						if (DevExpressXpfDiagramLocalizedDescriptionAttribute.rm == null) 
						{
							DevExpressXpfDiagramLocalizedDescriptionAttribute.rm = new System.Resources.ResourceManager ("DevExpress.Xpf.Diagram.Descriptions", typeof (DevExpressXpfDiagramLocalizedDescriptionAttribute).Assembly);
						}
					}
				this.DescriptionValue = DevExpressXpfDiagramLocalizedDescriptionAttribute.rm.GetString(base.Description);
			}
			return base.Description;
		}
	}
}
