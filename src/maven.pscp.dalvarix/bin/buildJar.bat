@echo off
call mvn clean install
