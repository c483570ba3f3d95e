<?xml version="1.0" encoding="utf-8"?>
<!-- Text report: turns a saved case (the .fsw XML) into an HTML page listing the case details, the
     calculation options, every named object with its input values and results, and the messages,
     each as its report option asks.
     Values are shown in calculation (SI) units, as the case file holds them; -32767 means not known. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes" />

  <!-- The report options (File > Print Report) saved with the case: a section is shown when its switch
       (a parent's Value attribute or a leaf's text) is True, and nothing when the report's own switch is off. -->
  <xsl:variable name="opt" select="/*/Report_Preferences[@Value = 'True']" />

  <xsl:template match="/*">
    <html>
      <head>
        <title>Flaresim report - <xsl:value-of select="@Title" /></title>
        <style>
          body { font-family: Arial, sans-serif; font-size: 10pt; }
          h1 { font-size: 14pt; } h2 { font-size: 12pt; margin-top: 16pt; }
          table { border-collapse: collapse; }
          td, th { border: 1px solid #999; padding: 1pt 6pt; text-align: left; vertical-align: top; }
          th { background: #fde8c8; } td.v { text-align: right; }
        </style>
      </head>
      <body>
        <xsl:if test="$opt/Page_Header = 'True'">
          <h1>Flaresim case report: <xsl:value-of select="@Title" /></h1>
        </xsl:if>
        <xsl:apply-templates select="CaseDetails[$opt/QA_Sheet = 'True']" />
        <xsl:apply-templates select="CalculationOptions[$opt/Calculation_Options = 'True']" />
        <xsl:for-each select="*[@Name]">
          <!-- The report option that switches this object's section; objects of no section follow the report's own switch. -->
          <xsl:variable name="section">
            <xsl:choose>
              <xsl:when test="self::Environment">Environments</xsl:when>
              <xsl:when test="self::Stack">Stack_Configuration</xsl:when>
              <xsl:when test="self::Fluid or self::Component">Fluid_Data</xsl:when>
              <xsl:when test="self::AssistFluid">Assist_Fluids</xsl:when>
              <xsl:when test="self::Tip">Tips</xsl:when>
              <xsl:when test="self::ReceptorPoint">Receptor_Points</xsl:when>
              <xsl:when test="self::ReceptorGrid">Receptor_Grids</xsl:when>
              <xsl:when test="self::Shield">Shields</xsl:when>
              <xsl:when test="self::GDispersion">Dispersions</xsl:when>
              <xsl:when test="self::KODrum">KODrums</xsl:when>
              <xsl:when test="self::SealDrum">SealDrums</xsl:when>
              <xsl:when test="self::CaseStudy">Case_Studies</xsl:when>
              <xsl:otherwise>Report_Preferences</xsl:otherwise>
            </xsl:choose>
          </xsl:variable>
          <xsl:if test="($opt | $opt/*)[local-name() = $section][@Value = 'True' or not(*) and . = 'True']">
            <h2><xsl:value-of select="local-name()" />: <xsl:value-of select="@Name" /></h2>
            <xsl:call-template name="values" />
          </xsl:if>
        </xsl:for-each>
        <xsl:apply-templates select="Errors[$opt/Messages = 'True']" />
      </body>
    </html>
  </xsl:template>

  <xsl:template match="CaseDetails">
    <table>
      <xsl:for-each select="*[not(*)]">
        <tr><th><xsl:value-of select="local-name()" /></th><td><xsl:value-of select="." /></td></tr>
      </xsl:for-each>
    </table>
  </xsl:template>

  <xsl:template match="CalculationOptions">
    <h2>Calculation options</h2>
    <xsl:call-template name="values" />
  </xsl:template>

  <xsl:template match="Errors">
    <xsl:if test="Error">
      <h2>Messages</h2>
      <table>
        <xsl:for-each select="Error">
          <tr><th><xsl:value-of select="@Level" /></th><td><xsl:value-of select="." /></td></tr>
        </xsl:for-each>
      </table>
    </xsl:if>
  </xsl:template>

  <!-- One row per value below the current element: its path, value and unit. -->
  <xsl:template name="values">
    <xsl:variable name="top" select="." />
    <table>
      <tr><th>Item</th><th>Value</th><th>Unit</th></tr>
      <xsl:for-each select=".//*[not(*)][normalize-space(.) != '']">
        <tr>
          <td>
            <xsl:for-each select="ancestor-or-self::*[count(. | $top/descendant::*) = count($top/descendant::*)]">
              <xsl:if test="position() &gt; 1"> / </xsl:if>
              <xsl:value-of select="local-name()" />
              <xsl:if test="@Name"> (<xsl:value-of select="@Name" />)</xsl:if>
            </xsl:for-each>
          </td>
          <td class="v">
            <xsl:choose>
              <xsl:when test="number(.) = -32767">-</xsl:when>
              <xsl:when test="number(.) = number(.)"><xsl:value-of select="format-number(number(.), '#,##0.######')" /></xsl:when>
              <xsl:otherwise><xsl:value-of select="." /></xsl:otherwise>
            </xsl:choose>
          </td>
          <td><xsl:call-template name="unit"><xsl:with-param name="dim" select="@Dim" /></xsl:call-template></td>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>

  <!-- Calculation unit of a quantity (the Dim attribute of a value). -->
  <xsl:template name="unit">
    <xsl:param name="dim" />
    <xsl:choose>
      <xsl:when test="$dim='velocity'">m/s</xsl:when>
      <xsl:when test="$dim='plane_angle'">rad</xsl:when>
      <xsl:when test="$dim='length'">m</xsl:when>
      <xsl:when test="$dim='small_length'">m</xsl:when>
      <xsl:when test="$dim='temperature'">K</xsl:when>
      <xsl:when test="$dim='pressure'">Pa</xsl:when>
      <xsl:when test="$dim='heat_flux_density'">W/m2</xsl:when>
      <xsl:when test="$dim='sound'">dB</xsl:when>
      <xsl:when test="$dim='mass_energy'">J/kg</xsl:when>
      <xsl:when test="$dim='mass_density'">kg/m3</xsl:when>
      <xsl:when test="$dim='mass_flow'">kg/s</xsl:when>
      <xsl:when test="$dim='volume_flow'">m3/s</xsl:when>
      <xsl:when test="$dim='mass_per_area'">kg/m2</xsl:when>
      <xsl:when test="$dim='mass_heat_capacity'">J/kg/K</xsl:when>
      <xsl:when test="$dim='surface_area'">m2</xsl:when>
      <xsl:when test="$dim='heat_transfer_coefficient'">W/m2/K</xsl:when>
      <xsl:when test="$dim='frequency'">Hz</xsl:when>
      <xsl:when test="$dim='power'">W</xsl:when>
      <xsl:when test="$dim='time'">s</xsl:when>
      <xsl:when test="$dim='percentage'">%</xsl:when>
      <xsl:when test="$dim='deltapressure'">Pa</xsl:when>
      <xsl:when test="$dim='mole_flow'">kgmole/s</xsl:when>
      <xsl:when test="$dim='mass_mass'">kg/kg</xsl:when>
      <xsl:when test="$dim='mass_mole'">kg/kgmole</xsl:when>
      <xsl:when test="$dim='mass_heat'">kg/J</xsl:when>
      <xsl:when test="$dim='mass_conc'">kg/m3</xsl:when>
      <xsl:when test="$dim='mole_frac'">mole/mole</xsl:when>
      <xsl:when test="$dim='viscosity'">Pa.s</xsl:when>
      <xsl:when test="$dim='volume'">m3</xsl:when>
      <xsl:when test="$dim='tdu'">(kW/m2)4/3.s</xsl:when>
      <xsl:when test="$dim='surface_tension'">N/m</xsl:when>
      <xsl:when test="$dim='std_volume_flow'">m3/s</xsl:when>
      <xsl:when test="$dim='thermal_conductivity'">W/m/K</xsl:when>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
