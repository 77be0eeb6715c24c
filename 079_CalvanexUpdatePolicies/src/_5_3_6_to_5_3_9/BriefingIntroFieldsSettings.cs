/*
 * Holds the per-field settings that ModifyExamData fills from four legacy flags and serializes as
 * the fields-permissions JSON. Property's constructor makes every field hidden, not editable and
 * not required. BriefingIntroFieldsSettings creates all four fields up front, so none is null when
 * the policy sets them.
 */
namespace Calvanex.UpdatePolicies._5_3_6_to_5_3_9
{
  class Property
  {
    public Property()
    {
      this.NotDisplay = true;
      this.NotEdit = true;
      this.IsRequired = false;
    }
    public bool NotDisplay { get; set; }
    public bool NotEdit { get; set; }
    public bool IsRequired { get; set; }
  }
  class Company : Property
  {
    public Company() : base() { }
  }

  class Subdivision : Property
  {
    public Subdivision() : base() { }
  }

  class Appointment : Property
  {
    public Appointment() : base() { }
  }

  class Number : Property
  {
    public Number() : base() { }
  }

  class BriefingIntroFieldsSettings
  {
    public Company Company { get; set; }
    public Subdivision Subdivision { get; set; }
    public Appointment Appointment { get; set; }
    public Number Number { get; set; }

    public BriefingIntroFieldsSettings()
    {
      Company = new Company();
      Subdivision = new Subdivision();
      Appointment = new Appointment();
      Number = new Number();
    }
  }
}
