<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the check protocol (root Файл, one СвПоОшибке per error) into a plain HTML page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:template match="/Файл">
    <html>
      <head>
        <meta http-equiv="Content-Type" content="text/html; charset=utf-8"/>
        <title>Протокол проверки</title>
      </head>
      <body>
        <h3>Протокол проверки</h3>
        <table border="1" cellspacing="0" cellpadding="3">
          <tr><td>Программа</td><td><xsl:value-of select="@НаимПрог"/><xsl:text> </xsl:text><xsl:value-of select="@ВерсПрог"/></td></tr>
          <tr><td>Дата и время</td><td><xsl:value-of select="@ДатаВремя"/></td></tr>
          <tr><td>Файл</td><td><xsl:value-of select="@ИмяОбрабФайла"/></td></tr>
          <tr><td>Тип файла</td><td><xsl:value-of select="@ТипОбрабФайла"/></td></tr>
          <tr><td>Количество ошибок</td><td><xsl:value-of select="@КолОш"/></td></tr>
        </table>
        <xsl:if test="СвПоОшибке">
          <br/>
          <table border="1" cellspacing="0" cellpadding="3">
            <tr>
              <th>Серьёзность</th><th>Код ошибки</th><th>Элемент</th><th>Значение</th>
              <th>Документ</th><th>Текст ошибки</th>
            </tr>
            <xsl:for-each select="СвПоОшибке">
              <tr>
                <td><xsl:value-of select="@КодСерьезн"/></td>
                <td><xsl:value-of select="@КодОшибки"/></td>
                <td><xsl:value-of select="@ПолОшЭл"/></td>
                <td><xsl:value-of select="@ЗнЭлем"/></td>
                <td><xsl:value-of select="@ИдДокНаим"/><xsl:text> </xsl:text><xsl:value-of select="@ИдДокЗнач"/></td>
                <td><xsl:value-of select="ТекстОш"/></td>
              </tr>
            </xsl:for-each>
          </table>
        </xsl:if>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
